/*
 * On Start, shows the child named Lock while the saved mission is below 5, and hides it otherwise.
 */
using UnityEngine;
public class UIChapterControl : MonoBehaviour {

    GameObject lockObj;

	// Use this for initialization
	void Start () {

	   lockObj = transform.Find("Lock").gameObject;

        if (GameDataManager.Instance.GetMission() < 5)
        {
            lockObj.SetActive(true);
        }
        else {
            lockObj.SetActive(false);
        } 

	}
}
