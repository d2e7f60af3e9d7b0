/*
 * Moves the ship from the input axes. While gc's prompt is open and no fade runs, each of four
 * buttons turns the ship to a heading, tells moveBg to scroll that way, and scores the press
 * against gc's prompt. gc reads the stored heading to decide where wires spawn and which way they
 * drift.
 */
using UnityEngine;
using DG.Tweening;

public class player : MonoBehaviour
{
    private Rigidbody2D playerRb;

    private GameObject gc;

    private gc gcComponent;

    public float velocidade;

    public GameObject moveBg;

    public GameObject alfa;

    [SerializeField] private float rotationSpeed;

    public bool isMove;

    private alfa alfaComponent;

    private PlayerDirection direction;
    // Start is called before the first frame update
    void Start()
    {
        isMove=true;
        direction=PlayerDirection.UP;
        alfaComponent=alfa.GetComponent<alfa>();
        playerRb=GetComponent<Rigidbody2D>();

        gc=GameObject.FindGameObjectWithTag("gc");
        gcComponent=gc.GetComponent<gc>();


    }

    // Update is called once per frame
    void Update()
    {
        float x=Input.GetAxis("Horizontal");
        float y=Input.GetAxis("Vertical");
        // Velocity is set outright every frame, giving velocidade units per second at full axis.
        playerRb.velocity=new Vector2(x*velocidade,y*velocidade);

        // The gate is checked once per frame, so several buttons pressed in the same frame each
        // run. A press for the current heading starts no fade, so further presses in that prompt
        // stay accepted.
        if(alfaComponent.getFadingState() == FadingState.none && gcComponent.getIsPressButton()){
            if(Input.GetButtonDown("Fire1")){
                // The ship turns even when the press is wrong; scoring is separate.
                movingTo(PlayerDirection.DOWN);
                pressDirectioCorrect(PlayerDirection.DOWN);
        }

        if(Input.GetButtonDown("Fire2")){
           movingTo(PlayerDirection.RIGHT);
           pressDirectioCorrect(PlayerDirection.RIGHT);
        }

        if(Input.GetButtonDown("Fire3")){

             movingTo(PlayerDirection.LEFT);
             pressDirectioCorrect(PlayerDirection.LEFT);
        }
        if(Input.GetButtonDown("Jump")){
             
            movingTo(PlayerDirection.UP);
            pressDirectioCorrect(PlayerDirection.UP);
        }
        }
    }

    private void pressDirectioCorrect(PlayerDirection pd){

        PressButton pb = PressButton.none;

        switch(pd){
            case PlayerDirection.DOWN:pb=PressButton.A;break;
            case PlayerDirection.RIGHT:pb=PressButton.X;break;
            case PlayerDirection.LEFT:pb=PressButton.B;break;
            case PlayerDirection.UP:pb=PressButton.Y;break;

        }

        // This mapping must mirror gc's prompt: a match adds 1 to 10 points, and a miss removes 5
        // to 15 energy.
        if(pb == gcComponent.getPressButton()){
            gcComponent.correctPressButton();
        }else{
            gcComponent.errorPressButton();
        }
    }

    private void movingTo(PlayerDirection pd){
        
        isMove = false;
        this.direction=pd;

        // moveBg's codes are 1 up, 2 down, 3 right and 4 left. DORotate targets an absolute z
        // angle over rotationSpeed seconds.
        switch(pd){

            case PlayerDirection.RIGHT:
                         moveBg.SendMessage("mudarSentido",3);
                         transform.DORotate(Vector3.forward * -90,rotationSpeed);
            break;
            case PlayerDirection.LEFT:
                         moveBg.SendMessage("mudarSentido",4);
                         transform.DORotate(Vector3.forward * 90,rotationSpeed);
            break;
            case PlayerDirection.UP:
                         moveBg.SendMessage("mudarSentido",1);
                         transform.DORotate(Vector3.forward * 0,rotationSpeed);
            break;
            case PlayerDirection.DOWN:
                         moveBg.SendMessage("mudarSentido",2);
                         transform.DORotate(Vector3.forward * 180,rotationSpeed);
            break;
        }
        
    }

    public PlayerDirection getPlayerDirection(){
        return this.direction;
    }

}
