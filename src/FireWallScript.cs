/*
 * Each of three completion handlers looks up one named iTween event on iTweenObject and plays it.
 * DropDownComplete uses the first name, HorizontalComplete the second and VerticalComplete the
 * third.
 */
using UnityEngine;

public class FireWallScript : MonoBehaviour {

    public GameObject iTweenObject;

    public string iTweenEventName1;
    public string iTweenEventName2;
    public string iTweenEventName3;
    public string iTweenEventName4;

    void Start()
    {
        
    }


    void Update()
    {
    
    }

    void DropDownComplete()
    {
        iTweenEvent.GetEvent(iTweenObject, iTweenEventName1.ToString()).Play();
    }

    void HorizontalComplete()
    {
        iTweenEvent.GetEvent(iTweenObject, iTweenEventName2.ToString()).Play();
    }

    void VerticalComplete()
    {
        iTweenEvent.GetEvent(iTweenObject, iTweenEventName3.ToString()).Play();
    }
}
