using System.Collections.Generic;
using UnityEngine;

namespace Dorvatro
{
    /// <summary>
    /// Upon start, the objects added to the groupObjects list to have their animators added to our private Animators list.<br/><br/>
    /// This script is meant to toggle the animations of multiple animated objects in a group when certain conditions are true.
    /// Since common animations are 8 frames per second, it means we can drastically reduce the render burden by pausing 
    /// animations when they are offscreen.<br/><br/>
    /// 
    /// With this script attached to an individual animation group in our scene's object hierarchy, we can add the appropriate object
    /// of choice under the groupObjects list, and that'll add that object's animator under our private animators list,
    /// after which they can be toggled with the 'OnOffSwitch(bool onOrOff)' method as needed.
    /// </summary>
    public class AnimatedObjectsGroup : MonoBehaviour
    {
        public List<GameObject> groupObjects = new List<GameObject>();
        private List<Animator> animators = new List<Animator>();

        private void Start()
        {
            for (int i = 0; i < groupObjects.Count; i++)
            {
                //Checks to see if our list has objects
                if (groupObjects[i] != null)
                {
                    //If our child count is greater than 1, that means we've added a group of objects and not an individual as a 
                    //child under our parent was found
                    if (groupObjects[i].transform.childCount > 1)
                    {
                        for (int j = 0; j < groupObjects[i].transform.childCount; j++)
                        {
                            animators.Add(groupObjects[i].transform.GetChild(j).GetComponentInChildren<Animator>());
                        }
                    }//else we've just added an individual animated object and its animator to our private animators list
                    else
                        animators.Add(groupObjects[i].GetComponentInChildren<Animator>());
                }
            }
            // A child without an Animator adds null, which OnOffSwitch can't toggle.
            animators.RemoveAll(animator => animator == null);
        }

        /// <summary>
        /// Used to toggle all animation boolean simultaneously, such as on collision with a particular 
        /// object or if our camera is visible to said object(s).
        /// </summary>
        /// <param name="onOrOff"></param>
        public void OnOffSwitch(bool onOrOff)
        {
            for (int i = 0; i < animators.Count; i++)
            {
                animators[i].enabled = onOrOff;
            }
        }
    }
}
