/*
 * Moves the player with a CharacterController using the shared joystick values and turns it with
 * the shared yaw. Instance exposes the player to the enemies that chase it, and the movement
 * handlers also pick run, walk or stay actions.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField]
    private Actions actions;

    /// <summary>
    /// Overwritten by each Awake, so if several players exist, the last one to wake wins.
    /// </summary>
    private static Player _instance;
    private bool isMove;
    private Vector2 movement;
    private CharacterController mCharacterController;

    [SerializeField]
    private  float speed = 5;
    public static Player Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
        actions = transform.GetComponent<Actions>();
        mCharacterController = transform.GetComponent<CharacterController>();
    }
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(isMove)
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // On each frame of a drag, the player moves forward at speed times stick y, sideways
            // at half that rate, and downward at full speed, pressing it toward the ground; at
            // speed 5 and y of 1, forward movement covers 5 units a second.
            mCharacterController.Move(forward * speed * movement.y * Time.deltaTime);

            Vector3 right = transform.TransformDirection(Vector3.right);
            mCharacterController.Move(right * speed * movement.x * Time.deltaTime*0.5f);

            Vector3 up = transform.TransformDirection(Vector3.up);
            mCharacterController.Move(-1 * up * speed * Time.deltaTime);

        }
	}

    void OnEnable()
    {
        GameControler.Instance.data.view.OnPropertyChanged += HandleView;
        GameControler.Instance.data.movement.OnPropertyChanged += HandleMovement;
        GameControler.Instance.data.isMovement.OnPropertyChanged += HandleIsMovement;
    }
    void OnDisable()
    {
        GameControler.Instance.data.view.OnPropertyChanged -= HandleView;
        GameControler.Instance.data.movement.OnPropertyChanged -= HandleMovement;
        GameControler.Instance.data.isMovement.OnPropertyChanged -= HandleIsMovement;
    }
    void HandleView(Vector2 view)
    {
        this.transform.rotation = Quaternion.Euler(new Vector3(0, view.x, 0));
    }
    void HandleMovement(Vector2 movement)
    {
        this.movement = movement;
        // Stick y above 0.3 runs; anything else, backward included, walks.
        if(movement.y>0.3)
        {
            actions.Run();
        }else
            {
            actions.Walk();

        }
       
    }
    void HandleIsMovement(bool isMove)
    {
       
        this.isMove = isMove;
        // Ending the drag stops movement in Update and switches to the stay action.
        if(!isMove)
        {
            actions.Stay();

        }
    }


}
