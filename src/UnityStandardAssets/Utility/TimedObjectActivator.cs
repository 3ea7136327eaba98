using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        // an action to take on a game object, and the time to wait before doing it
        [Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target
            public Action action; // the action to take on the target
            /// <summary>
            /// Seconds, counted from when OnEnable schedules the entry.
            /// </summary>
            public float delay; // the time from Start that the action should be undertaken
        }

        // an enum of the actions we can carry out
        // add more as required
        public enum Action
        {
            Activate, // turn on the game object
            Deactivate, // turn off the game object
            Destroy, // destroy the game object
            ReloadLevel, // load a new level
            Call,
        }
        [Serializable]
        public class Entries
        {
            public Entry[] entries = null; // the entries to action
        }

        public Entries entries = new Entries(); // the entries to action, set in the inspector


        public void OnEnable()
        {
            // Each enable, the first included, schedules every entry again, with delays counted from
            // that enable.
            Schedule();
        }

        void Schedule()
        {
            foreach (Entry entry in entries.entries)
            {
                switch (entry.action)// take the appropriate action
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        // Uses Unity's own delayed Destroy rather than a coroutine, so it is not
                        // tied to this object staying active.
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                    default:
                        break;
                }
            }
        }

        // activate the game object after the delay
        private IEnumerator Activate(Entry entry)
        {
            // Deactivating this game object stops the coroutine and drops the pending action.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }

        // deactivate the game object after the delay
        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }

        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Index 0 is the first currently loaded scene, not a build index: the current scene.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
