/*
 * Spawns the pet saved under the PlayerPrefs key "pet" at this object's position, first saving
 * "Dog" if nothing is stored. It then sets the pet's facing and disables one of its two animation
 * scripts, depending on run.
 */
using System;
using UnityEngine;

[Serializable]
public class @char : MonoBehaviour
{
    public bool run;

    public virtual void Start()
    {
        GameObject pet = null;
        // Only the names Dog, Cat, Owl and Turtle load a prefab, and each one is loaded from
        // Resources under that same name.
        if (PlayerPrefs.GetString("pet") != string.Empty)
        {
            if (PlayerPrefs.GetString("pet") == "Dog")
            {
                pet = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Dog"), base.transform.position, Quaternion.identity);
            }
            if (PlayerPrefs.GetString("pet") == "Cat")
            {
                pet = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Cat"), base.transform.position, Quaternion.identity);
            }
            if (PlayerPrefs.GetString("pet") == "Owl")
            {
                pet = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Owl"), base.transform.position, Quaternion.identity);
            }
            if (PlayerPrefs.GetString("pet") == "Turtle")
            {
                pet = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Turtle"), base.transform.position, Quaternion.identity);
            }
        }
        else
        {
            // The default is saved as well as spawned, so later scenes read "Dog" instead of an
            // empty value.
            PlayerPrefs.SetString("pet", "Dog");
            pet = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Dog"), base.transform.position, Quaternion.identity);
        }
        // With run set, the pet faces y 90 and its anim component is disabled. Otherwise it faces
        // y 180 and anim2 is disabled, so it neither walks nor jumps.
        if (this.run)
        {
            Vector3 eulerAngles = pet.transform.eulerAngles;
            eulerAngles.y = 90f;
            pet.transform.eulerAngles = eulerAngles;
            ((anim) pet.GetComponent(typeof(anim))).enabled = false;
        }
        else
        {
            Vector3 eulerAngles = pet.transform.eulerAngles;
            eulerAngles.y = 180f;
            pet.transform.eulerAngles = eulerAngles;
            ((anim2) pet.GetComponent(typeof(anim2))).enabled = false;
        }
    }

    public virtual void Update()
    {
    }
}
