/*
 * Moves the player from a joystick and reacts to trigger and collision tags. Each frame Update
 * picks one mode: a fixed slow forward walk during a lift ride or lift exit, otherwise joystick
 * Movement. Trigger callbacks raise flags and show buttons whose public handlers spawn a ride,
 * teleport to the nearest tagged spawn point, start every lift or buy a ride. Ownership is kept in
 * PlayerPrefs keys "RideN" holding N, and purchases are paid from the static money, whose changes
 * Update shows on the HUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is the player controller. It handles joystick movement, swimming, lift rides, the pool-step
/// teleport, ride unlocking and money display. The shared state lives in static fields (money,
/// slideCount, rideIndex, EnemySpawn).
/// </summary>
public class ThirdPerson : MonoBehaviour 
{
    /// <summary>
    /// moveSpeed applies to forward input up to 0.5 and runSpeed above it; turnSpeed is degrees per
    /// second at full sideways stick.
    /// </summary>
    public float moveSpeed = 13f;
    public float runSpeed = 15f;
    public float turnSpeed = 20f;
    public Animator person;
    public AudioClip swiming;
    public AudioClip BtnSound;
    public EasyJoystick Move;
    private float h;
    private float v;
    /// <summary>
    /// Ride prefabs indexed by tag number minus one; the length also bounds the free-ride loop in
    /// Start and the tag loops in the trigger callbacks.
    /// </summary>
    public GameObject[] ride;
    /// <summary>
    /// Count of objects tagged slide touched; Start zeroes it, SlidePress needs it non-zero, and
    /// UIWork reads it for the slide icon.
    /// </summary>
    public static int slideCount;
    public GameObject SlideBtn;
    public GameObject SidiBtn;
    public GameObject LiftBtn;
    /// <summary>
    /// Object tagged Finish; the player is re-parented to it when leaving a lift.
    /// </summary>
    GameObject CharacterParent;
    private bool waterUnder;
    /// <summary>
    /// Set by LiftPress and cleared on leaving the Lift1 trigger; while set, Update walks forward
    /// instead of reading the joystick.
    /// </summary>
    private bool liftPress;
    /// <summary>
    /// Set inside the LiftOut1 trigger; together with the disabled joystick it keeps the walk going
    /// until that trigger is left.
    /// </summary>
    private bool liftOut;
    /// <summary>
    /// Last Lift1 trigger entered; LiftPress reads its rotation, so it needs a prior Lift1 entry,
    /// which is also the only place LiftBtn is shown.
    /// </summary>
    GameObject LiftTrigger;
    /// <summary>
    /// True while touching a Terrain-tagged collider, set and cleared by the collision callbacks.
    /// </summary>
    public static bool EnemySpawn;
    public Image SlideMsg, Lock,NotMoney;
    public Text MoneyText;
    public Text AnimatedMoney;
    public Image RideOpenImage;
    public Text RideOpenMonetText;
    /// <summary>
    /// Static, so the balance survives scene reloads; neither Start nor Car resets it.
    /// </summary>
    public static int money;
    /// <summary>
    /// Last money value displayed; Update compares it with money each frame to pick up changes made
    /// anywhere, including LockPress.
    /// </summary>
    int Tempmoney;
    /// <summary>
    /// Latest WaitT started from OnTriggerStay, kept so it can be stopped and restarted.
    /// </summary>
    Coroutine rideOpenWait;
    /// <summary>
    /// rideIndex is the index into ride[] (tag number minus one) used by SlidePress and LockPress.
    /// The prices are checked against rideIndex + 1, which is the tag number.
    /// </summary>
    public static int rideIndex = 0;
    void Start()
    {
        SlideBtn.SetActive(false);
        SidiBtn.SetActive(false);
        LiftBtn.SetActive(false);
        liftPress = false;
        liftOut = false;
        waterUnder = false;
        EnemySpawn = false;
        SlideMsg.gameObject.SetActive(false);
        NotMoney.gameObject.SetActive(false);
        // GameOver is a static on another class, so a reloaded scene would otherwise begin in game
        // over.
        FluffyUnderware.Curvy.Examples.RigidBodySplineController.GameOver = false;
        Lock.enabled = false;
        slideCount = 0;
        RideOpenImage.gameObject.SetActive(false);
        AnimatedMoney.gameObject.SetActive(false);
        MoneyText.text = money.ToString();
        Tempmoney = money;
        CharacterParent = GameObject.FindGameObjectWithTag("Finish");
        // Rides 1, 5, 10, 13, 15 and 16 are marked owned on every start, so they never need
        // buying; a number above ride.Length is skipped by the loop bound.
        for (int i = 1; i <= ride.Length; i++)
        {
            if (i == 1 || i == 5 || i == 10 || i == 13 || i == 15 || i == 16)
            {
                PlayerPrefs.SetInt("Ride" + i, i);
            }
        }
    }
    /// <summary>
    /// Public copy of Start's reset: buttons, flags, slide count, money display and free rides
    /// return to their starting state when called.
    /// </summary>
    public void Car()
    {
        SlideBtn.SetActive(false);
        SidiBtn.SetActive(false);
        LiftBtn.SetActive(false);
        liftPress = false;
        liftOut = false;
        waterUnder = false;
        EnemySpawn = false;
        SlideMsg.gameObject.SetActive(false);
        NotMoney.gameObject.SetActive(false);
        FluffyUnderware.Curvy.Examples.RigidBodySplineController.GameOver = false;
        Lock.enabled = false;
        slideCount = 0;
        RideOpenImage.gameObject.SetActive(false);
        AnimatedMoney.gameObject.SetActive(false);
        MoneyText.text = money.ToString();
        Tempmoney = money;
        CharacterParent = GameObject.FindGameObjectWithTag("Finish");
        for (int i = 1; i <= ride.Length; i++)
        {
            if (i == 1 || i == 5 || i == 10 || i == 13 || i == 15 || i == 16)
            {
                PlayerPrefs.SetInt("Ride" + i, i);
            }
        }
    }
    void Update()
    {
        // A rise in money shows the animated amount first; a fall shows in MoneyText at once.
        if (Tempmoney < money)
        {
            AnimatedMoney.gameObject.SetActive(true);
            AnimatedMoney.text = money.ToString();
            // MoneyAdd reads Tempmoney only after its 1.5 s wait, so MoneyText gets the amount
            // current then.
            StartCoroutine(MoneyAdd());
            Tempmoney = money;
        }
        else if (Tempmoney > money)
        {
            MoneyText.text = money.ToString();
            Tempmoney = money;
        }
        // Lift walking overrides the joystick: 3 units per second forward with the animator's v
        // held at 0.3.
        if (liftPress)
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            person.SetFloat("v", 0.3f);
        }
        else if (liftOut && !Move.enabled)
        {
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
            person.SetFloat("v", 0.3f);
        }
        else
        {
            Movement();
        }
    }

    IEnumerator MoneyAdd()
    {
        yield return new WaitForSeconds(1.5f);
        MoneyText.text = Tempmoney.ToString();
        AnimatedMoney.gameObject.SetActive(false);
    }

    void Movement()
    {
        h = Move.JoystickAxis.x;
        v = Move.JoystickAxis.y;
        // Backward input is dropped, so the stick only moves forward and turns.
        if (v < 0)
        {
            v = 0f;
        }

        // Degrees to turn this frame; full right stick at 60 fps gives 20 / 60 ≈ 0.33.
        float rotation = h * turnSpeed * Time.deltaTime;
        // Above 0.5 the speed jumps to runSpeed: v = 0.6 gives 0.6 × 15 = 9 units per second,
        // while v = 0.5 gives 0.5 × 13 = 6.5.
        if (v > 0.5f)
        {
            transform.Translate(Vector3.forward * v * runSpeed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector3.forward * v * moveSpeed * Time.deltaTime);
        }
        // Pitch and roll are forced to 0 each frame, keeping the character upright.
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y + rotation, 0);
        // The swim sound needs water plus stick input past 0.5 in some direction; otherwise Stop
        // acts on the same AudioSource the button handlers use for BtnSound.
        if (waterUnder && ((v > 0.5f) || (h > 0.5f) || (h < -0.5f)))
        {
            gameObject.GetComponent<AudioSource>().clip = swiming;
            if (!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }

        if (waterUnder)
        {
            // In water the height is pinned at y = -1.75 and the collider widened to radius 3.5;
            // out of water the radius returns to 1.
            gameObject.transform.position = new Vector3(transform.position.x, -1.75f, transform.position.z);
            gameObject.GetComponent<CapsuleCollider>().radius = 3.5f;
            person.SetBool("waterUnder", true);
            person.SetFloat("v", v);

        }
        else
        {
            gameObject.GetComponent<CapsuleCollider>().radius = 1f;
            person.SetBool("waterUnder", false);
            if (v != 0)
            {
                person.SetFloat("v", v);
            }
            else if (h != 0)
            {
                person.SetFloat("v", 0.2f);
            }
            else
            {
                person.SetFloat("v", v);
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // Each slide-tagged object counts once, since it is destroyed on contact.
        if (collision.gameObject.CompareTag("slide"))
        {
            slideCount += 1;
            Destroy(collision.gameObject);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.CompareTag("Lift"))
        {
            // Parenting the player to the lift carries it along with the platform while they
            // touch.
            gameObject.transform.parent = collision.gameObject.transform;
        }
        if (collision.gameObject.CompareTag("Terrain"))
        {
            EnemySpawn = true;
        }
    }
    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Lift"))
        {
            // Re-parents the ThirdPerson found under the lift, which is this player while it is
            // attached there; a contact too brief to attach it changes nothing.
            if (transform.parent == collision.gameObject.transform)
            {
                collision.gameObject.GetComponentInChildren<ThirdPerson>().transform.parent = CharacterParent.transform;
            }
        }
        if (collision.gameObject.CompareTag("Terrain"))
        {
            EnemySpawn = false;
        }
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.CompareTag("Water"))
        {
            waterUnder = true;
        }
        if (collider.gameObject.CompareTag("PoolStep"))
        {
            SidiBtn.SetActive(true);
        }
        if (collider.gameObject.CompareTag("Lift1"))
        {
            LiftBtn.SetActive(true);
            LiftTrigger = collider.gameObject;
        }
        if (collider.gameObject.CompareTag("LiftOut1"))
        {
            liftOut = true;
        }
    }
    void OnTriggerStay(Collider collider)
    {
        // Checks tags Ride1 up to Ride(ride.Length - 1); with 16 rides that is Ride1 to Ride15.
        for (int i = 1; i <= ride.Length - 1; i++)
        {
            if (collider.gameObject.CompareTag("Ride" + i))
            {
                // Stores the index into ride[] for SlidePress; for example, tag Ride4 gives rideIndex = 3.
                rideIndex = i - 1;
                // A ride is owned when its key holds its own number; a missing key reads 0, so it
                // counts as locked.
                if (PlayerPrefs.GetInt("Ride" + i) == i)
                {
                    SlideBtn.SetActive(true);
                }
                else
                {
                    Lock.enabled = true;
                    RideOpenImage.gameObject.SetActive(true);
                    RideOpenMonetText.enabled = true;
                    // Restarted on every frame in the trigger, so the panels hide 2 seconds after
                    // leaving it and a not-enough-money message keeps its own 2 seconds.
                    if (rideOpenWait != null)
                    {
                        StopCoroutine(rideOpenWait);
                    }
                    rideOpenWait = StartCoroutine(WaitT());
                    // Rides with no price listed leave the text unchanged.
                    if (rideIndex + 1 == 2 || rideIndex + 1 == 3 || rideIndex + 1 == 14 || rideIndex + 1 == 6 || rideIndex + 1 == 7)
                    {
                        RideOpenMonetText.text = "Ride Open 80$ \n\nPress Lock Button";
                    }
                    else if (rideIndex + 1 == 4 || rideIndex + 1 == 10|| rideIndex + 1 == 11 || rideIndex + 1 == 12)
                    {
                        RideOpenMonetText.text = "Ride Open 100$ \n\nPress Lock Button";
                    }
                    else if (rideIndex + 1 == 8 || rideIndex + 1 == 9)
                    {
                        RideOpenMonetText.text = "Ride Open 120$ \n\nPress Lock Button";
                    }
                }
            }
        }
        // RidePendulum is never locked and selects ride[15], the sixteenth prefab.
        if (collider.gameObject.CompareTag("RidePendulum"))
        {
            SlideBtn.SetActive(true);
            rideIndex = 15;

        }
        // Setting the flag in Stay too restores it if leaving an overlapping Water trigger cleared
        // it.
        if (collider.gameObject.CompareTag("Water"))
        {
            waterUnder = true;
        }
    }
    void OnTriggerExit(Collider collider)
    {
        for (int i = 1; i <= ride.Length - 1; i++)
        {
            if (collider.gameObject.CompareTag("Ride" + i))
            {
                SlideBtn.SetActive(false);
                Lock.enabled = false;
                // Leaving a ride resets rideIndex to 0, which points back at ride[0].
                rideIndex = 0;
            }
        }
        if (collider.gameObject.CompareTag("Water"))
        {
            waterUnder = false;
        }
        if (collider.gameObject.CompareTag("PoolStep"))
        {
            SidiBtn.SetActive(false);
        }
        if (collider.gameObject.CompareTag("Lift1"))
        {
            LiftBtn.SetActive(false);
            liftPress = false;
            // Leaving the Lift1 trigger ends the lift walk and turns the player to face the
            // trigger.
            transform.LookAt(collider.gameObject.transform);
        }
        if (collider.gameObject.CompareTag("LiftOut1"))
        {
            // Gives control back by re-enabling the joystick that LiftPress disabled, which also
            // ends the exit walk in Update.
            liftOut = false;
            Move.enabled = true;
        }
    }

    public void SlidePress()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        // At least one slide pickup is required; slideCount is not spent by spawning.
        if (slideCount != 0)
        {
            // SlidePress does not check ownership itself; SlideBtn is only shown for owned rides
            // or the pendulum. The copy is placed at the world origin with no rotation.
            GameObject spawnedRide = GameObject.Instantiate(ride[rideIndex], new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
            spawnedRide.SetActive(true);
            SlideBtn.SetActive(false);
            Lock.enabled = false;
            RideOpenMonetText.enabled = false;
        }
        else
        {
            SlideMsg.gameObject.SetActive(true);
            StartCoroutine(WaitT());
        }
    }

    /// <summary>
    /// Hides all three panels together after 2 s, whichever one started it.
    /// </summary>
    IEnumerator WaitT()
    {
        yield return new WaitForSeconds(2f);
        SlideMsg.gameObject.SetActive(false);
        NotMoney.gameObject.SetActive(false);
        RideOpenImage.gameObject.SetActive(false);
    }
    public void SidiPress()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        // Eight fixed spawn-point tags; if one is absent from the scene its slot stays null and
        // the distance loop throws.
        GameObject[] spawnObject = new GameObject[8];
        GameObject nearestObject = null;

        // Squared distances rank the points the same as real distances without a square root.
        float minDistance = Mathf.Infinity;
        spawnObject[0] = GameObject.FindGameObjectWithTag("SpawnPointRide10to12");
        spawnObject[1] = GameObject.FindGameObjectWithTag("SpawnPointRide1to2");
        spawnObject[2] = GameObject.FindGameObjectWithTag("SpawnPointRide3to4");
        spawnObject[3] = GameObject.FindGameObjectWithTag("SpawnPointRide5to7");
        spawnObject[4] = GameObject.FindGameObjectWithTag("SpawnPointRide8to9");
        spawnObject[5] = GameObject.FindGameObjectWithTag("SpawnPointRide13to15");
        spawnObject[6] = GameObject.FindGameObjectWithTag("SpawnPointPendulum");
        spawnObject[7] = GameObject.FindGameObjectWithTag("SpawnPointDreem");
        foreach (GameObject nearest in spawnObject)
        {
            Vector3 distance = nearest.transform.position - transform.position;
            float sqrDistanceToCenter = distance.sqrMagnitude;

            if (sqrDistanceToCenter < minDistance)
            {
                minDistance = sqrDistanceToCenter;
                nearestObject = nearest;
            }
        }

        transform.position = nearestObject.transform.position;
        transform.rotation = nearestObject.transform.rotation;
        // The player takes the nearest point's rotation and lands 3 units above it.
        transform.position = new Vector3(nearestObject.transform.position.x, nearestObject.transform.position.y + 3, nearestObject.transform.position.z);
        SidiBtn.SetActive(false);
    }
    

    public void LiftPress()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        // Starts the cycle on every object tagged LiftPress, enabling each Lift first since the
        // cycle's last step disables it.
        GameObject[] lifts = GameObject.FindGameObjectsWithTag("LiftPress");
        for (int i = 0; i < lifts.Length; i++)
        {
            lifts[i].GetComponent<Lift>().enabled = true;
            lifts[i].GetComponent<Lift>().StartCoroutine(lifts[i].GetComponent<Lift>().Dooropen());
        }
        // Faces opposite the Lift1 trigger's heading (yaw + 180), then Update's liftPress branch
        // walks forward.
        transform.rotation = Quaternion.Euler(LiftTrigger.transform.eulerAngles.x, LiftTrigger.transform.eulerAngles.y + 180f, LiftTrigger.transform.eulerAngles.z);
        // Disabling the joystick also arms the liftOut walk in Update until leaving LiftOut1
        // re-enables it.
        Move.enabled = false;
        liftPress = true;
        LiftBtn.SetActive(false);
    }

    public void LockPress()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        // Prices by tag number: 80 for 2, 3, 6, 7 and 14; 100 for 4, 10, 11 and 12; 120 for 8 and
        // 9; other numbers do nothing. For example, rideIndex 3 with money 150 pays 100, leaves 50
        // and saves Ride4 as owned.
        if (rideIndex + 1 == 2|| rideIndex + 1 == 3 || rideIndex + 1 ==14 || rideIndex + 1 == 6 || rideIndex + 1 == 7)
        {
            if (money >= 80)
            {
                money -= 80;
                Lock.enabled = false;
                // Once written, the next OnTriggerStay frame treats the ride as owned and shows
                // SlideBtn.
                PlayerPrefs.SetInt("Ride" + (rideIndex + 1), rideIndex + 1);
            }
            else
            {
                // Not enough money shows NotMoney for 2 s and leaves money unchanged.
                NotMoney.gameObject.SetActive(true);
                StartCoroutine(WaitT());
            }
        }
        else if (rideIndex + 1 == 4 || rideIndex + 1 == 10|| rideIndex + 1 == 11 || rideIndex + 1 == 12)
        {
            if (money >= 100)
            {
                money -= 100;
                Lock.enabled = false;
                PlayerPrefs.SetInt("Ride" + (rideIndex + 1), rideIndex + 1);
            }
            else
            {
                NotMoney.gameObject.SetActive(true);
                StartCoroutine(WaitT());
            }
        }
        else if (rideIndex + 1 == 8 || rideIndex + 1 == 9)
        {
            if (money >= 120)
            {
                money -= 120;
                Lock.enabled = false;
                PlayerPrefs.SetInt("Ride" + (rideIndex + 1), rideIndex + 1);
            }
            else
            {
                NotMoney.gameObject.SetActive(true);
                StartCoroutine(WaitT());
            }
        }
    }
}
