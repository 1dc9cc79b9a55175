using System;
using UnityEngine;

/// <summary>
/// The pet's jump, turned on by anim2 for 1.1 s: an arc that peaks halfway and lands where it
/// stood.
/// </summary>
[Serializable]
public class JumpTest : MonoBehaviour
{
    public float startTime;
    private float ground;

    public virtual void Start()
    {
        this.ground = base.transform.position.y;
    }

    public virtual void Update()
    {
        float t = (Time.time - this.startTime) / 1.1f;
        if (t > 1f)
        {
            t = 1f;
        }
        Vector3 position = base.transform.position;
        // 4t(1 - t) is 1 at the peak, so the jump is 1 unit high.
        position.y = this.ground + ((4f * t) * (1f - t));
        base.transform.position = position;
    }
}
