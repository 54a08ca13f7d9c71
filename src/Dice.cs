/*
 * Drives one physics die. It starts kinematic and is moved to the roller object's position, then
 * each roll throws it with a random velocity and a random orientation. Update waits for the
 * rigidbody to fall asleep, and SetAbsoluteRotation then casts rays along the die's six local axes
 * to find the one that hits an object named "Top". It stores the matching face value and notifies
 * the parent's DiceManager. If no ray hits, OnCollisionStay pushes the die away from any touching
 * die, and after enough pushes it rolls again.
 */
using UnityEngine;

public class Dice : MonoBehaviour
{

    /// <summary>
    /// Roller position captured in SetInitialPos; ResetPos and every RollDice start the die from
    /// here.
    /// </summary>
    public Vector3 mvInitialPos;
    /// <summary>
    /// Resting pose recorded when a roll settles, before any rotation adjustment; ResetToSettledPos
    /// puts the die back exactly here.
    /// </summary>
    public Vector3 mvSetteledPos;
    public Vector3 mvSetteldRotation;
    public bool mbMoving;

    public bool mbInTile;
    public bool mbInPair;
    public int miDiceNo;    

    private GameObject mgoRoller = null;
    private Rigidbody mRigidBody = null;

    /// <summary>
    /// Set when no face ray reached "Top"; the next OnCollisionStay uses it once to nudge the die,
    /// and a successful ray clears it.
    /// </summary>
    private bool mbAddForce = false;

    public int miTileArrNo;

    public Vector2 mvTileIndex;

    /// <summary>
    /// Together with miForceTime this counts nudges since the last re-roll; reaching 1 second of
    /// summed frame time or 10 nudges triggers RollDice and resets that counter.
    /// </summary>
    public float mfTimeSpent = 0;
    public int miForceTime = 0;
    // Use this for initialization
    void Start()
    {
        mbInPair = false;
        // -5 means no face has been read yet, and GetDiceNo returns it until a roll settles.
        miDiceNo = -5;
        miTileArrNo = -1;        
        mbInTile = false;
        mbMoving = false;
        mbAddForce = false;
        mfTimeSpent = 0.0f;
        miForceTime = 0;

        GetComponent<Rigidbody>().isKinematic = true;
        mvTileIndex = new Vector2(-1, -1);
        mRigidBody = GetComponent<Rigidbody>();
        // The roller lookup runs 0.1 s later rather than here, so an object named
        // GlassRoller(Clone) must exist by that moment.
        Invoke("SetInitialPos", 0.1f);
        
    }

    void SetInitialPos()
    {
        mgoRoller = GameObject.Find("GlassRoller(Clone)");
        mvInitialPos = mgoRoller.transform.position;
        gameObject.transform.position = mvInitialPos;
    }

    public bool InTile
    {
        get { return mbInTile; }
        set { mbInTile = value; }
    }

    public bool InPair
    {
        get { return mbInPair; }
        set { mbInPair = value; }
    }

    public Vector2 TileIndex
    {
        get { return mvTileIndex; }
        set { mvTileIndex = value; }
    }

    public int TileArrNo
    {
        get { return miTileArrNo; }
        set { miTileArrNo = value; }
    }

    public void ResetPos()
    {

        Debug.Log("ResetPos" + mvInitialPos.ToString() + " " + miDiceNo);
        GetComponent<Rigidbody>().isKinematic = true;
        gameObject.transform.position = mvInitialPos;
    }

    public void ResetToSettledPos()
    {
        mbInPair = false;
        transform.GetComponent<Rigidbody>().isKinematic = true;
        transform.position = mvSetteledPos;
        transform.eulerAngles = mvSetteldRotation;
    }

    public void RollDice()
    {
        Debug.Log(miDiceNo + "ROLL DICE");
        mbInPair = false;
        mbMoving = true;
        // ResetPos makes the body kinematic and teleports it, so kinematic is cleared afterwards
        // for the velocity to take effect: x in [-8,-7], y in [8,10], z 0.
        ResetPos();
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().WakeUp();
        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-8.00f, -7.00f), Random.Range(8.00f, 10.00f), 0.0f);

        // With integer arguments each angle falls in 0..359.
        transform.localEulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
    
        Debug.Log("DICE VELOCITY " + miDiceNo + " = " + GetComponent<Rigidbody>().velocity);
    }

    void Update()
    {
        // Only a rolled, non-kinematic die that has gone to sleep counts as landed; clearing
        // mbMoving makes this run once per settle.
        if ( mbMoving && GetComponent<Rigidbody>().IsSleeping() && !GetComponent<Rigidbody>().isKinematic)
        {           
            mbMoving = false;     
            SetAbsoluteRotation();      
            gameObject.name = "Dice" + miDiceNo + "(Clone)";
        }
    }

    public void SetAbsoluteRotation()
    {        
        mvSetteledPos = transform.position;
        mvSetteldRotation = transform.eulerAngles;

        Vector3 vRot = transform.eulerAngles;
        vRot.x = Mathf.Abs(vRot.x);
        vRot.y = Mathf.Abs(vRot.y);
        vRot.z = Mathf.Abs(vRot.z);
        transform.eulerAngles = vRot;

        // Axes are tried in a fixed order (forward 3, back 4, right 2, left 5, down 6, up 1), and
        // the first whose ray hits "Top" wins. For example, if only local up points at Top, the
        // first five miss and the value becomes 1.
        Vector3 dir = transform.TransformDirection(Vector3.forward);
        bool bFound = SetRayCast(dir);
        if ( bFound)
        {
            miDiceNo = 3;
            gameObject.name = "Dice" + miDiceNo + "(Clone)";
            transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
            return ;
        }
        dir = transform.TransformDirection(Vector3.back);
        bFound = SetRayCast(dir);
        if (bFound)
        {
            miDiceNo = 4;
            gameObject.name = "Dice" + miDiceNo + "(Clone)";
            transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
            return;
        }
        dir = transform.TransformDirection(Vector3.right);
        bFound = SetRayCast(dir);
        if (bFound)
        {
            miDiceNo = 2;
            gameObject.name = "Dice" + miDiceNo + "(Clone)";
            transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
            return;
        }
        dir = transform.TransformDirection(Vector3.left);
        bFound = SetRayCast(dir);
        if (bFound)
        {
            miDiceNo = 5;
            gameObject.name = "Dice" + miDiceNo + "(Clone)";
            transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
            return;
        }
        dir = transform.TransformDirection(Vector3.down);
        bFound = SetRayCast(dir);
        if (bFound)
        {
            miDiceNo = 6;
            gameObject.name = "Dice" + miDiceNo + "(Clone)";
            transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
            return;
        }
        dir = transform.TransformDirection(Vector3.up);
        bFound = SetRayCast(dir);
        if (bFound)
        {
            miDiceNo = 1;
            gameObject.name = "Dice" + miDiceNo + "(Clone)";
            transform.parent.gameObject.GetComponent<DiceManager>().DiceRollComplete();
            return;
        }

        // No axis found Top, so the die is left flagged for a nudge on its next collision.
        mbAddForce = true;
    }

    bool SetRayCast(Vector3 dir)
    {
        RaycastHit hit;
        // Only the nearest hit within 10 units counts, so anything between the die and Top hides
        // that face.
        if (Physics.Raycast(transform.position, dir, out hit, 10.0f))
        {
            Debug.DrawLine(transform.position, hit.point);
            Debug.Log(hit.transform.name);
            if ( hit.transform.name == "Top")
            {
                mbAddForce = false;
                return true ;
            }
        }
        return false;
    }
    
    public int GetDiceNo()
    {
        return miDiceNo;
    }

    void OnCollisionStay(Collision collision)
    {
        // The flag is cleared after one callback whether or not the other object is a die, and
        // mbMoving is set again so Update re-reads the face once the body sleeps.
        if ( mbAddForce )
        {
            GameObject other = collision.gameObject;
            if ( other.name.Contains("Dice"))
            {                
                miForceTime++;
                mfTimeSpent += Time.deltaTime;
                other.GetComponent<Rigidbody>().isKinematic = false;
                // Pushes this die with a force of 100 along the direction from the other die's
                // centre to its own.
                mRigidBody.AddForce(Vector3.Normalize(transform.position-other.transform.position) * 100.0f);                
            }         
            mbAddForce = false;
            mbMoving = true;
            if ( mfTimeSpent >= 1 )
            {
                mfTimeSpent = 0;                
                RollDice();
            }
            if ( miForceTime >= 10)
            {
                miForceTime = 0;
                RollDice();
            }
        }

    }

  
}
