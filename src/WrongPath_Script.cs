using UnityEngine;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]
public class WrongPath_Script : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one flag, and the last car to run GetSteer decides whether
    /// the warning is drawn.
    /// </summary>
    [System.NonSerialized]
    public static bool wrongPath;
    public GUIStyle wrongPathStyle;
    public Array path; //Path list
    public int currentPathObj; //Current object of path
    public int previousPathObj; //Previous object of path
    public Transform pathGroup; //Group of object that represent the path
    private bool displayLabel = false; //False for flashing
    public float angleBetween; //Angle of the car direction between the checkpoint of path
    public virtual void Start()
    {
        //Current path
        this.previousPathObj = this.currentPathObj;

        //Start flashing the wrong path label
        this.StartCoroutine_Auto(this.FlashLabel());
        // This must fill path before the first Update, since GetSteer indexes it every frame.
        this.GetPath();
    }

    // Update is called once per frame
    public virtual void  Update()
    {
        //Always update the steer to know when the car make mistake
        this.GetSteer();
    }

    /// <summary>
    /// GetComponentsInChildren also returns pathGroup's own transform, which is left out, so the
    /// path holds only the waypoints under it.
    /// </summary>
    public virtual void  GetPath()
    {
        //Get all waypoints in path group and store into path array
        Array tempPath = (Array)this.pathGroup.GetComponentsInChildren(typeof(Transform));
        this.path = new Array();

        //Start to put the waypoints into the path array
        foreach (Transform i in tempPath)
        {
            if (i != this.pathGroup)
                this.path.Add(i);
        }
    }
    //Draw the label of wrong path of the car
    public virtual void  OnGUI()
    {
        if (wrongPath)
        {
            // The empty label still draws the style's background, so only the text blinks.
            if (this.displayLabel)
                GUI.Label(new Rect(Screen.width * 0.17f, Screen.height * 0.1f, 300, 300), "Wrong Path", this.wrongPathStyle);
            else
                GUI.Label(new Rect(Screen.width * 0.17f, Screen.height * 0.1f, 300, 300), string.Empty, this.wrongPathStyle);
        }

    }
    //Flashing the label
    public virtual System.Collections.IEnumerator FlashLabel()
    {
        // This never ends; it runs for the component's lifetime with one second per on/off cycle.
        while (true)
        {
            this.displayLabel = true;
            yield return new WaitForSeconds(0.5f);
            this.displayLabel = false;
            yield return new WaitForSeconds(0.5f);
        }

    }
    //This code is to detect the steer of the car
    public virtual void GetSteer()
    {
        //Currrent object waypoint
        Transform waypoint = (Transform)this.path[this.currentPathObj];

        //NextPoint as sphere that to used to detect steer
        Vector3 nextPoint = this.transform.InverseTransformPoint(waypoint.position);
        Debug.Log(nextPoint.magnitude);
        //Advance to next path that represent as object
        if (!(nextPoint.magnitude > 20))
        {
            //Make current path object become previous and 
            //increment to the next path object
            this.previousPathObj = this.currentPathObj;
            // Distance is in the car's local space, so the car's scale shifts the 20 and 100
            // thresholds. At most one waypoint is passed per frame, and waypoint still holds the
            // old one for the rest of this call. Between 20 and 100 units the car neither advances
            // nor gets a warning.
            this.currentPathObj++;
        }

        //Reset if the count of waypoints is greater than the default
        if (this.currentPathObj >= this.path.length)
            this.currentPathObj = 0;
    
        //Get the forward direction of the car by transform forward from local to world space
        Vector3 heading = this.transform.TransformDirection(Vector3.forward);
        //Find the next forward point of the waypoint by subtract with transform position
        Vector3 toVector = waypoint.position - this.transform.position;

        //The distance of the forward point cannot greater then 100 meter 
        //if the car make mistake and always toggle wrongPath value
        if (nextPoint.magnitude < 100)
            wrongPath = false;
        else
            wrongPath = true;



    }
    public virtual void Main()
    {
    }
}
