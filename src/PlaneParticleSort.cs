/*
 * Shows the particle only while curDialog is the top entry in SVUIManager's open dialogs, and
 * checks again on every change to that list. The handler is added in Start and removed in
 * OnDestroy, so a destroyed object is not called.
 */
using UnityEngine;

public class PlaneParticleSort : MonoBehaviour {

    public SVDialog curDialog;
    public GameObject particle;
	// Use this for initialization
	void Start () {
	    SVUIManager.ChangeOpenDialogHandler+=changeOpenDialog;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy() {
        SVUIManager.ChangeOpenDialogHandler-=changeOpenDialog;
    }

    void changeOpenDialog(SVDialog dialog, bool add)
    {
        if (curDialog == null)
        {
            return;
        }
        int curIndex = SVUIManager.Instance.OpenDialogs.IndexOf(curDialog);
        // A dialog that is not in the list has index -1 and hides the particle, unless the list is
        // empty (-1 < -1 is false).
        if (curIndex < SVUIManager.Instance.OpenDialogs.Count-1)
        {
            particle.SetActive(false);
        }
        else
        {
            particle.SetActive(true);
        }
    }
}
