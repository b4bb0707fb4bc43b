using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Child transform used for zoom; its localPosition is moved while this transform pans and
    /// rotates.
    /// </summary>
    public Transform cameraTransform;

    // Setup moving + zooming
    public float normalSpeed;
    public float fastSpeed;
    public float movementSpeed;
    public float movementTime;
    public float rotationAmount;
    public Vector3 zoomAmount;

    /// <summary>
    /// These are target values; Update eases the real transforms toward them, so input never sets a
    /// position directly.
    /// </summary>
    public Vector3 newPosition;
    public Quaternion newRotation;
    public Vector3 newZoom;

    // Start is called before the first frame update
    void Start()
    {
        newPosition = transform.position; // instantiate to be starting position
        newRotation = transform.rotation;
        newZoom = cameraTransform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        HandleMouseInput();
        HandleMovementInput();
    }

    void HandleMouseInput(){
        

        if(Input.mouseScrollDelta.y != 0){ // if we are zooming in or out, we want to adjust our zoom of the camera transform
            // A scroll step of 1 adds one zoomAmount; scrolling back subtracts it.
            newZoom += Input.mouseScrollDelta.y * zoomAmount;
        }
    }

    void HandleMovementInput(){
        // ADJUST THE MOVEMENT SPEED BASED ON INPUT
        if (Input.GetKey(KeyCode.LeftShift)){   // if we hold the left shift key, update our movement speed to fast movement
            // Speed is chosen every frame, so releasing Shift reverts at once.
            movementSpeed = fastSpeed;
        }else{
            movementSpeed = normalSpeed; 
        }

        //MOVING FORWARD (W or UpArrow)
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)){
            // The step is applied per frame and does not scale with deltaTime, so movement speed
            // follows frame rate.
            newPosition += (transform.forward * movementSpeed);
        }
        
        //MOVING BACKWARD (S or DownArrow)
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)){
            newPosition += (transform.forward * -movementSpeed);
        }

        //MOVING RIGHT (D or RightArrow)
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)){
            newPosition += (transform.right * movementSpeed);
        }


        //MOVING LEFT (A or LeftArrow)
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)){
            newPosition += (transform.right * -movementSpeed);
        }


        // TURN LEFT (Q)
        if(Input.GetKey(KeyCode.Q)){
            newRotation *= Quaternion.Euler(Vector3.up * rotationAmount);
        }

        // TURN RIGHT (E)
        if(Input.GetKey(KeyCode.E)){
            newRotation *= Quaternion.Euler(Vector3.up * -rotationAmount);
        }

        // ZOOM IN (R)
        if(Input.GetKey(KeyCode.R)){
            newZoom += zoomAmount;
        }

        // ZOOM OUT (F)
        if(Input.GetKey(KeyCode.F)){
            newZoom -= zoomAmount;
        }


        // The lerp factor Time.deltaTime * movementTime closes that share of the remaining gap
        // each frame. For example, 0.016 * 5 moves about 8% of the way.
        transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime * movementTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * movementTime);
        cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, newZoom, Time.deltaTime * movementTime);
    }
}
