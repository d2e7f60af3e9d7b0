/*
 * Holds score and energy and runs the game's timers. Each Update advances the clock text, passive
 * points, random energy drain, the button prompt and its closing window, and the show/hide cycle
 * of one of four energy pickups. Wires spawn only while the overlay's fade state is none. player
 * reports each prompt press here, and gc reads player's heading to place wires. Each energy change
 * made by pickups, wires, wrong presses or the drain is followed by a bar redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public enum PlayerDirection{UP,DOWN,LEFT,RIGHT}

/// <summary>
/// player maps buttons to headings as Y up, X right, B left, A down. none is only player's starting
/// value before a match.
/// </summary>
public enum PressButton{Y,X,B,A,none}
public class gc : MonoBehaviour
{
   public GameObject aa;
   public GameObject ab;
   public GameObject ba;
   public GameObject bb;

   public GameObject addEnergyUp;

   public GameObject addEnergyRight;

   public GameObject addEnergyDown;

   public GameObject addEnergyLeft;

   public GameObject preFabFio;

   public GameObject preFabChekPoint;

   /// <summary>
   /// Any Inspector value is replaced in Start by the object tagged bg-verde.
   /// </summary>
   public GameObject alfa;


   public GameObject barraEnergy;

   private alfa alfaComponent;

   private GameObject player;

   private player playerComponent;

   private GameObject tempPrefab;

   public GameObject enableAddEnergyGo;

    public Text pointsTxt;
    public Text timerTxt;
    public Text opTxt;

    public Text energyTxt;



    private float seg;
    private float min;
    private float hora;

    /// <summary>
    /// A roll of 0..99 at or above this value drains 1 energy, so 30 drains on 70 of every 100
    /// ticks.
    /// </summary>
    public float chanceLostEnergy;
    public float changeMudancaoSentido;
    /// <summary>
    /// A roll of 0..99 at or below this value spawns a wire, so 30 succeeds on 31 of 100 rolls.
    /// </summary>
    public float chanceDeRespawnFio;
    public float changeCheckPoint;


    public float tempoRespawnFio;

    public int pointsByTime;

    public float timeBypoints;


    public float energyByTime;

    public float tempoChoiceDirection;

    public float enableChoiseDirection;


    public float timeEnableAddEnergy;

    public float addEnergyActive;


    /// <summary>
    /// Each *Decorrido field accumulates deltaTime toward the period field it is compared against
    /// in the matching method below.
    /// </summary>
    private float addEnergyActiveDecorrido;
    public float timeEnableAddEnergyDecorrido;




    private float enableChoiseDirectionDecorrido;

    private float tempoChoiceDirectionDecorrido;

    private float energyByTimeDecorrido;

    private float pointsByTimerDecorrido;

    private float tempoRespawnFioDecorrido;

    

    private PressButton pressButton;
    private bool isPressButton;

    /// <summary>
    /// enableAddEnergy is true while a pickup is out, and it blocks scheduling another until
    /// animationAddEnergy hides it.
    /// </summary>
    public bool enableAddEnergy;


    private int points;
    private int energy;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerComponent = player.GetComponent<player>();

        seg = 0;
        min = 0;
        hora = 0;
        points =0;
        // Energy starts at 100, which barraEnergyUi maps to a bar scale of 1.
        energy = 100;

        opTxt.enabled=false;

        isPressButton=false;

        // All pickups start with colliders off, so their scripts keep them retracted until one is
        // chosen.
        addEnergyUp.GetComponent<BoxCollider2D>().enabled=false;
        addEnergyRight.GetComponent<BoxCollider2D>().enabled=false;
        addEnergyDown.GetComponent<BoxCollider2D>().enabled=false;
        addEnergyLeft.GetComponent<BoxCollider2D>().enabled=false;

        timerTxt.text=hora+":"+min+":"+seg;
        pointsTxt.text=points+"";

        alfa=GameObject.FindGameObjectWithTag("bg-verde");
        alfaComponent=alfa.GetComponent<alfa>();
    }

    // Update is called once per frame
    void Update()
    {
        timer();

        poinsByTimer();
 
        energyByTimer();
        
        timeByChoiceDirection();

        enableChoiceDirection();

        enableAnimationAddEnergy();

        animationAddEnergy();

        // While a direction-change fade runs, no wire spawns and the respawn timer does not
        // advance.
        if(alfaComponent.getFadingState() ==FadingState.none){
            respawnFio();
        }    

        pointsTxt.text = points+"";
        energyTxt.text="Energy:"+energy;
    }

    /// <summary>
    /// One roll op decides the spawn side, offset and rotation. For RIGHT with op = 70, the
    /// position is ab's position plus (0,-3,0) plus (0,-k,0) with k in 0..4, and the wire is then
    /// turned +90 degrees.
    /// </summary>
    private void instantiateFioDesencapado(PlayerDirection pd) {
        Vector3 position = Vector3.zero;
        int op =Random.Range(0,100);
        switch(pd){
            case PlayerDirection.RIGHT:
            position=getFioPosition(ab,bb,op);
            position+=offSetPositionLeftRight(op);
            position+=randomPositionFio(PlayerDirection.RIGHT,op);
            break;

            case PlayerDirection.LEFT:
            position=getFioPosition(aa,ba,op);
            position+=offSetPositionLeftRight(op);
            position+=randomPositionFio(PlayerDirection.LEFT,op);
            break;

            case PlayerDirection.UP:
            position=getFioPosition(aa,ab,op);
            position+=randomPositionFio(PlayerDirection.UP,op);

            break;

            case PlayerDirection.DOWN:
            position=getFioPosition(ba,bb,op);
            position+=randomPositionFio(PlayerDirection.DOWN,op);

            break;


        }
        tempPrefab=Instantiate(preFabFio);
        tempPrefab.transform.position=position;
        tempPrefab.GetComponent<fioDesencapado>().rotateAgaintsTo(pd,op);
    }

    /// <summary>
    /// op above 49 (50 of the 100 values) takes the first object; otherwise it takes the second.
    /// </summary>
    private Vector3 getFioPosition(GameObject a,GameObject b,int op){
        Vector3 result = Vector3.zero;
        if(op > 49){
                result = a.transform.position;
            }else{
                result = b.transform.position;
            }
        return result;
    }
     private Vector3 offSetPositionLeftRight(int op){
        if(op > 49){
            return new Vector3(0,-3,0);
        }else{
            return new Vector3(0,3,0);
        }
     }

     /// <summary>
     /// The int Random.Range(0,5) yields 0..4, and its sign follows the same op side as the base
     /// offset.
     /// </summary>
     private Vector3 randomPositionFio(PlayerDirection pd,int op){
        if(pd == PlayerDirection.RIGHT || pd == PlayerDirection.LEFT){
            if(op > 49){
                return new Vector3(0,-Random.Range(0,5),0);
            }else{
                 return new Vector3(0,Random.Range(0,5),0);
            }
        }else if(pd == PlayerDirection.UP || pd == PlayerDirection.DOWN){
            if(op > 49){
                return new Vector3(Random.Range(0,5),0,0);
            }else{
                 return new Vector3(-Random.Range(0,5),0,0);
            }
        }
        return new Vector3(0,0,0);
    }

    /// <summary>
    /// seg resets to 0 rather than keeping its fraction. The text shows unpadded values such as
    /// 0:1:5.
    /// </summary>
    private void timer(){
        seg += Time.deltaTime;

        if(seg >= 60){
            min+=1;
            seg=0;
            if(min >= 60){
                hora+=1;
                min=0;
            }
        }
        timerTxt.text=hora+":"+min+":"+((int)seg);
    }

    
    /// <summary>
    /// A success keeps the leftover time, but a failed roll resets to 0, so the next try waits a
    /// full period.
    /// </summary>
    private void respawnFio(){
        tempoRespawnFioDecorrido +=Time.deltaTime;

        if(tempoRespawnFioDecorrido >= tempoRespawnFio){
            if(Random.Range(0,100) <= chanceDeRespawnFio){
                instantiateFioDesencapado(playerComponent.getPlayerDirection());
                tempoRespawnFioDecorrido-=tempoRespawnFio;
            }else{
                tempoRespawnFioDecorrido=0;
            }
        }
    }

    /// <summary>
    /// At most one award is made per frame, and the remainder is carried over.
    /// </summary>
    private void poinsByTimer(){
        pointsByTimerDecorrido+=Time.deltaTime;

        if(pointsByTimerDecorrido >= timeBypoints){
            points=points+pointsByTime;
            pointsByTimerDecorrido-=timeBypoints;
        }
    }

    /// <summary>
    /// The period is consumed whether or not the roll drains energy.
    /// </summary>
    private void energyByTimer(){
        energyByTimeDecorrido+=Time.deltaTime;

        if(energyByTimeDecorrido >= energyByTime){
            if(Random.Range(0,100) >= chanceLostEnergy){
                energy-=1;
                barraEnergyUi(energy);
            }
            energyByTimeDecorrido-=energyByTime;
        }
    }

    /// <summary>
    /// The bar is not clamped: energy 75 gives scale 0.75, and values above 100 or below 0 pass
    /// straight through.
    /// </summary>
    public void barraEnergyUi(int energyAtual){
        barraEnergy.transform.localScale=new Vector3(energyAtual/100f,1,1);
    }


    /// <summary>
    /// The accumulator keeps running while a prompt is open. With period 5 and window 7, it reads 7
    /// when the window closes, so the next prompt opens on the very next frame.
    /// </summary>
    private void timeByChoiceDirection(){
        tempoChoiceDirectionDecorrido+=Time.deltaTime;

        if(tempoChoiceDirectionDecorrido >= tempoChoiceDirection && !isPressButton){

            definirDirection();
            tempoChoiceDirectionDecorrido-=tempoChoiceDirection;
        }


    }

    /// <summary>
    /// A press does not close the window, so every press inside it is scored separately until this
    /// timer expires.
    /// </summary>
    private void enableChoiceDirection(){

        if(isPressButton){

             enableChoiseDirectionDecorrido+=Time.deltaTime;

            if(enableChoiseDirectionDecorrido >= enableChoiseDirection){
               
                isPressButton=false;
                opTxt.enabled=false;
                enableChoiseDirectionDecorrido=0;
            }
        }
       
    }

    public bool getIsPressButton(){
        return isPressButton;
    }

    /// <summary>
    /// The int overload of Random.Range gives 0..99, so each button gets exactly 25 values.
    /// </summary>
    private void definirDirection(){
        float op = Random.Range(0,100);
        

        if(op < 25){
            pressButton = PressButton.Y;
        }else if(op >= 25 && op < 50){
            pressButton = PressButton.X;
        }else if(op >= 50 && op < 75){
            pressButton = PressButton.B;
        }else{
            pressButton = PressButton.A;
        }

        opTxt.text="PRESS "+pressButton;
        
        opTxt.enabled=true;
        isPressButton=true;
    }

    public PressButton getPressButton(){
        return pressButton;
    }

    public int getEnergy(){
        return energy;
    }

    public void setEnergy(int energy){
            this.energy=energy;
    }


    /// <summary>
    /// This is reached by SendMessage from a wire. Each award also costs 1 to 5 energy.
    /// </summary>
    public void addPoints(int points){
        this.points=this.points+points;
        energy-=Random.Range(1,6);

        barraEnergyUi(energy);
        
    }

    public void correctPressButton(){
        // The int Random.Range(1,11) adds 1 to 10 points.
        points+=Random.Range(1,11);
    }

    public void errorPressButton(){
        // Costs 5 to 15 energy and refreshes the bar.
        energy-=Random.Range(5,16);
        barraEnergyUi(energy);
    }

    /// <summary>
    /// The accumulator keeps growing while a pickup is out and resets only when one is shown. With
    /// period 10 and active time 4, pickups appear every 10 s.
    /// </summary>
    private void enableAnimationAddEnergy(){
        timeEnableAddEnergyDecorrido+=Time.deltaTime;

        if(timeEnableAddEnergyDecorrido >= timeEnableAddEnergy && !enableAddEnergy){
            enableAddEnergy=true;
            timeEnableAddEnergyDecorrido=0;
            float op = Random.Range(0,100);

            if(op < 25){
                addEnergyUp.GetComponent<BoxCollider2D>().enabled=true;
                enableAddEnergyGo=addEnergyUp;
            }else if(op >= 25 && op < 50){
                addEnergyRight.GetComponent<BoxCollider2D>().enabled=true;
                enableAddEnergyGo=addEnergyRight;
            }else if(op >= 50 && op < 75){
                addEnergyDown.GetComponent<BoxCollider2D>().enabled=true;
                enableAddEnergyGo=addEnergyDown;
            }else{
                addEnergyLeft.GetComponent<BoxCollider2D>().enabled=true;
                enableAddEnergyGo=addEnergyLeft;
            }


        }
    }

    /// <summary>
    /// Turning the collider off makes the pickup's own script slide it back, and clearing the flag
    /// lets the next one be scheduled.
    /// </summary>
    private void animationAddEnergy(){

        if(enableAddEnergy){
            addEnergyActiveDecorrido+=Time.deltaTime;
            if(addEnergyActiveDecorrido >= addEnergyActive){
                enableAddEnergyGo.GetComponent<BoxCollider2D>().enabled=false;
                addEnergyActiveDecorrido=0;
                enableAddEnergy=false;
            }
        }

    }
}
