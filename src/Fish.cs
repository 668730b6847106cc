/*
 * Circles the object at radius around its local origin at a fixed height, turning its yaw with the
 * angle, and sends OnShowPaoPao true or false as it is enabled or disabled. The static
 * canFishWander pauses the motion of every Fish and UpDownLoop at once.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    static internal bool canFishWander = true;
    public float speed = 0.3f;
    public float radius = 0.5f;
    public float height;
    public float angleOffset = -100f;
    float radian = 0f;
    Transform trans;

    void Awake()
    {
        trans = transform;
    }

    private void OnEnable()
    {
        EventManager.SendEvent(CustomEventType.OnShowPaoPao, true);
    }

    private void OnDisable()
    {
        EventManager.SendEvent(CustomEventType.OnShowPaoPao, false);
    }


    void Update()
    {
        if (canFishWander)
        {
            radian += speed * Time.deltaTime;
            Vector3 pos = new Vector3(Mathf.Cos(radian) * radius, height, Mathf.Sin(radian) * radius);
            trans.localPosition = pos;
            trans.localEulerAngles = new Vector3(0, angleOffset - radian * 180 / Mathf.PI, 0);
        }
    }
}
