/*
 * Draws LoadingTexture, size pixels square and centered, spinning at rotSpeed degrees per second,
 * only while the static Loading1 flag is set; menu scripts set that flag before starting a scene
 * load.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public Texture LoadingTexture;
    public static bool Loading1 = false;
    private float rotAngle;
    public float size = 150f;
    public float rotSpeed = 300f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Loading1)
        {
            rotAngle += rotSpeed * Time.deltaTime;
        }
    }

    void OnGUI()
    {
        if (Loading1)
        {
            Vector2 pivot = new Vector2(Screen.width / 2, Screen.height / 2);
            // The modulo only wraps the drawn angle; rotAngle itself keeps growing.
            GUIUtility.RotateAroundPivot(rotAngle % 360, pivot);
            GUI.DrawTexture(new Rect((Screen.width - size) / 2, (Screen.height - size) / 2, size, size), LoadingTexture);
        }
    }
}
