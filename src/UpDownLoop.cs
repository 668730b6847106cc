/*
 * Sets local position to (0, kb.k × sin(radian) + kb.b, 0) each frame, advancing radian by speed
 * per second while Fish.canFishWander is true; enabling and disabling send OnShowPaoPao true and
 * false.
 */
using UnityEngine;

public class UpDownLoop : MonoBehaviour
{
    public float heightMax = 0.1f;
    public float heightMin = 0;
    public float speed = 1.5f;

    float radian = 0f;
    Transform trans;
    BMath.KB kb;
    void Awake()
    {
        trans = transform;
        kb = BMath.GetKB(-1, heightMin, 1, heightMax);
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
        if (Fish.canFishWander)
        {
            radian += speed * Time.deltaTime;
            Vector3 pos = new Vector3(0, kb.k * Mathf.Sin(radian) + kb.b, 0);
            trans.localPosition = pos;
        }
    }
}
