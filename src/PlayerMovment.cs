/*
 * Moves a top-down 2D player. The Input System's OnMove message stores a direction, FixedUpdate
 * moves the Rigidbody2D along it, and Update feeds that direction to the Animator and flips the
 * sprite. Pressing E calls Interact on whatever IIteractable is assigned from outside. Pressing P,
 * or touching a trigger tagged Kapı while GameManager reports the door open, loads the next scene
 * by build index. Touching a Hool or HoolExitDoor trigger applies gravity and turns the player's
 * collider into a trigger for _disableTime seconds, and movement input is zeroed during that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

public class PlayerMovment : MonoBehaviour
{

    Rigidbody2D rb;

    public float speed = 5f;

    private float _disableTime = 3f;

    [SerializeField] 
    private GameObject topBound;

    Vector2 movDir;

    [SerializeField] private Dialog dialog;

    public Dialog Dialog => dialog;

    Animator animator;
    GameManager gameManager;
    BattlerManager battlerManager;
    public float gravityScale;

    public GameObject dialogMenu;

    public IIteractable IIteractable { get; set; }

    private List<GameObject> hools;

   


    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        gameManager = FindObjectOfType<GameManager>();
        battlerManager = FindObjectOfType<BattlerManager>();

        hools = new List<GameObject>();
    }

    private void Update()
    {
        //buillt next leve
        if (Input.GetKeyDown(KeyCode.P))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (IIteractable != null)
            {
                IIteractable.Interact(this);
            }

            else
            {
                Debug.Log("interactible bos");
            }
        }

        animator.SetFloat("horizontal", movDir.x);
        animator.SetFloat("vertical", movDir.y);

        if (movDir != Vector2.zero)
        {
            if (movDir.x < 0)
            {

                gameObject.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
            }

            animator.SetFloat("speed", 1f);
        }
        else
        {
            animator.SetFloat("speed", 0f);
        }
       

      
    }

    private void FixedUpdate()
    {
        // Normalizing stops diagonal input from moving faster: (1,1) becomes about (0.707,0.707),
        // so at speed 5 the player covers 5 units per second in any direction.
        movDir.Normalize();

        rb.MovePosition(rb.position + movDir * speed * Time.fixedDeltaTime);
    }

    private void OnMove(InputValue ınputValue)
    {

        if (dialogMenu != null)
        {
            // While the dialog is open and its menu is shown, input is discarded so the player
            // stands still. If no dialogMenu is assigned, input always passes through.
            if (dialog.IsOpen && dialogMenu.activeSelf)
            {
                movDir = Vector2.zero;
            }
            else
            {
                movDir = ınputValue.Get<Vector2>();
            }
        }
        else
        {
            movDir = ınputValue.Get<Vector2>();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Kapı" && gameManager.isDoorOpen == true)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        if(other.gameObject.CompareTag("Hool"))
        {
            other.gameObject.GetComponent<SpriteRenderer>().enabled= true;
            hools.Add(other.gameObject);
            Fall(other.gameObject,1);
        }

        if (other.gameObject.CompareTag("HoolExitDoor"))
        {

            Fall(other.gameObject,-1);

        }

        if(other.gameObject.CompareTag("Enemy"))
        {
            other.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    

    private void Fall(GameObject hool, int gravityDir)
    {
        hool.GetComponent<SpriteRenderer>().color = Color.black;

        // With gravityDir 1 the configured gravityScale pulls the body one way, and with -1 it is
        // reversed, so entry and exit holes pull in opposite directions.
        rb.gravityScale = gravityScale * gravityDir;


        // A trigger collider does not collide, so the player passes through solid colliders while
        // falling.
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;


        StartCoroutine(DisableInputCoroutine(hool));
     


    }

    private IEnumerator DisableInputCoroutine(GameObject hool)
    {
        

        // Frame deltas are summed, so the loop lasts about _disableTime seconds. Overwriting
        // movDir every frame cancels any OnMove input received in the meantime.
        for (float t = 0; t < _disableTime; t += Time.deltaTime)
        {
            movDir = Vector2.zero;
            yield return null;
        }

        // After the wait, gravity is switched off, the hole is recolored and the player's collider
        // becomes solid again.
        rb.gravityScale = 0;
       hool.GetComponent<SpriteRenderer>().color = Color.yellow;

        this.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;

    }

    public void AddItem(string item)
    {
        
        GameData.instance.AddItem(item);
        Debug.Log(item + "ekledni");
    }
} 
