using System;
using UnityEngine;

[Serializable]
public class @char : MonoBehaviour
{
    public bool run;

    /// <summary>
    /// Spawns the saved pet at this position. The pref must be Dog, Cat, Owl or Turtle, each
    /// matching a Resources prefab name.
    /// </summary>
    public virtual void Start()
    {
        GameObject obj2 = null;
        if (PlayerPrefs.GetString("pet") != string.Empty)
        {
            if (PlayerPrefs.GetString("pet") == "Dog")
            {
                obj2 = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Dog"), base.transform.position, Quaternion.identity);
            }
            if (PlayerPrefs.GetString("pet") == "Cat")
            {
                obj2 = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Cat"), base.transform.position, Quaternion.identity);
            }
            if (PlayerPrefs.GetString("pet") == "Owl")
            {
                obj2 = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Owl"), base.transform.position, Quaternion.identity);
            }
            if (PlayerPrefs.GetString("pet") == "Turtle")
            {
                obj2 = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Turtle"), base.transform.position, Quaternion.identity);
            }
        }
        else
        {
            // An empty pref is treated as first launch: Dog is saved and spawned.
            PlayerPrefs.SetString("pet", "Dog");
            obj2 = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Dog"), base.transform.position, Quaternion.identity);
        }
        // Exactly one animator drives the pet. run faces it along +90° and turns off anim;
        // otherwise it faces 180° and turns off anim2.
        if (this.run)
        {
            Vector3 eulerAngles = obj2.transform.eulerAngles;
            eulerAngles.y = 90f;
            obj2.transform.eulerAngles = eulerAngles;
            ((anim) obj2.GetComponent(typeof(anim))).enabled = false;
        }
        else
        {
            Vector3 vector4 = obj2.transform.eulerAngles;
            vector4.y = 180f;
            obj2.transform.eulerAngles = vector4;
            ((anim2) obj2.GetComponent(typeof(anim2))).enabled = false;
        }
    }

    public virtual void Update()
    {
    }
}
