/*
 * Energy pickup that slides left while gc keeps its collider enabled and returns to the right
 * after gc disables it. A player touching it adds gainEnergy to gc's energy and refreshes the bar.
 */
using UnityEngine;

public class addEnergyRight : MonoBehaviour
{
    private GameObject gc;
    private gc gcComponent;

    private bool posFinal;
    private bool posInicial;

    private int incrementoPos;

    public int gainEnergy;

    // Start is called before the first frame update
    void Start()
    {
        incrementoPos = 0;
        posInicial = true;

        gc=GameObject.FindGameObjectWithTag("gc");
        gcComponent=gc.GetComponent<gc>();
    }

    // Update is called once per frame
    void Update()
    {
        // It moves -0.3 units on x each frame, and 26 frames give 7.8 units, after which posFinal
        // halts the outward slide.
        if(gameObject.GetComponent<BoxCollider2D>().enabled && !posFinal){
            transform.position-=new Vector3(0.3f,0,0);
            incrementoPos++;
            if(incrementoPos >= 26){
                posFinal = true;
                posInicial = false;   
                incrementoPos = 0;
            }
        }

        // The slide back runs only after the outward slide has completed, since only that step
        // clears posInicial.
        if(!gameObject.GetComponent<BoxCollider2D>().enabled && !posInicial){
            transform.position+=new Vector3(0.3f,0,0);
            incrementoPos++;
            if(incrementoPos >= 26){
                posFinal = false;
                posInicial = true;
                incrementoPos = 0;
            }
        }
    }

    
    void OnTriggerEnter2D(Collider2D col){
        switch (col.gameObject.tag){

            case "Player":

                int energy=gcComponent.getEnergy();

                energy+=gainEnergy;

                // gc's setEnergy does not redraw the bar, so barraEnergyUi is called right after
                // it. No cap is applied.
                gcComponent.setEnergy(energy);
                gcComponent.barraEnergyUi(energy);

            break;

        }
    }
}
