/*
 * Plays a character's walk clip and, on a mouse press, switches it into a timed jump. All
 * animation weights fade out, the JumpTest component is enabled with a start time and a sound
 * plays, and a coroutine restores the walk clip after 1.1 seconds. isJumping keeps a held button
 * from restarting the jump until that coroutine clears it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class anim2 : MonoBehaviour
{
    private GameObject mainCamera;
    private string nama;
    [NonSerialized]
    public static bool talk;
    private bool isJumping;

    public virtual void Start()
    {
        this.mainCamera = GameObject.FindWithTag("MainCamera");
        this.nama = base.gameObject.name;
        // Strips the clone suffix so an instantiated object named "Dog(Clone)" still plays the
        // clip "Walk Dog".
        this.nama = this.nama.Replace("(Clone)", string.Empty);
        base.animation.Play("Walk " + this.nama);
    }

    public virtual void Update()
    {
        if (Input.GetMouseButton(0) && !this.isJumping)
        {
            this.isJumping = true;
            // This call disables JumpTest, so it must come before JumpTest is enabled on the next
            // lines.
            this.BlendAllCharactersToZero();
            ((JumpTest) this.GetComponent(typeof(JumpTest))).enabled = true;
            ((JumpTest) this.GetComponent(typeof(JumpTest))).startTime = Time.time;
            base.audio.Play();
            base.StartCoroutine(this.toWalk());
        }
    }

    public virtual IEnumerator toWalk()
    {
        // JumpTest stays enabled for these 1.1 seconds, and the jump ends by blending back to the
        // walk clip.
        yield return new WaitForSeconds(1.1f);
        this.isJumping = false;
        this.BlendAllCharactersToZero();
        base.animation.Play("Walk " + this.nama);
        ((JumpTest) this.GetComponent(typeof(JumpTest))).enabled = false;
    }

    public virtual void BlendAllCharactersToZero()
    {
        this.BlendAllToZero(base.gameObject);
        ((JumpTest) this.GetComponent(typeof(JumpTest))).enabled = false;
    }

    public virtual void BlendAllToZero(GameObject character)
    {
        Animation animation = character.animation;
        IEnumerator enumerator = animation.GetEnumerator();
        while (enumerator.MoveNext())
        {
            AnimationState current = (AnimationState) enumerator.Current;
            animation.Blend(current.name, 0f);
        }
    }
}
