/*
 * Wire spawned by gc that drifts away from the player's heading each frame. On its first touch by
 * the player it awards points through gc and starts fading its red and green channels. When both
 * fall below zero it sends acender to the overlay tagged bg-verde. It destroys itself once no
 * camera renders it.
 */
using UnityEngine;

public class fioDesencapado : MonoBehaviour
{
    private SpriteRenderer fioDesencapadoSr;

    private GameObject gc;

    private bool changeColor;

    private PlayerDirection pd;

    public float velocidadeMudanca;

    public float velocidadeDeslocamento;

    public int points;

    private GameObject alfa;

    private bool passou;

    // Start is called before the first frame update
    void Start()
    {
        fioDesencapadoSr=GetComponent<SpriteRenderer>();
        alfa=GameObject.FindGameObjectWithTag("bg-verde");
        gc=GameObject.FindGameObjectWithTag("gc");
        passou = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(changeColor){
            // Only red and green fall, at velocidadeMudanca per second, so the sprite shifts
            // toward its blue channel.
            fioDesencapadoSr.color-=new Color(Time.deltaTime*velocidadeMudanca,Time.deltaTime*velocidadeMudanca,0,0);
        }

        if(fioDesencapadoSr.color.r < 0){
            if(fioDesencapadoSr.color.g < 0){
                changeColor=false;
                // Zeroing the channels ends this check, since 0 is not below 0, so acender is sent
                // only once per wire.
                fioDesencapadoSr.color=new Color(0,0,fioDesencapadoSr.color.b,fioDesencapadoSr.color.a);
                alfa.SendMessage("acender");
                


            }
        }

        deslocando(pd);


    }
    
    void OnTriggerEnter2D(Collider2D col){
        switch (col.gameObject.tag){

            case "Player":
            // passou makes the award one-time. The int Random.Range excludes its maximum, so
            // points = 10 gives 10 to 19, and gc.addPoints also removes 1 to 5 energy.
            if(passou){
                changeColor = true;
                gc.SendMessage("addPoints", Random.Range(points,points*2));
                passou = false;
            }


                
            break;

        }
    }

    /// <summary>
    /// gc calls this right after Instantiate, with the same op roll it used for the spawn position,
    /// so pd is set before the first Update. Rotate turns relative to the prefab's rotation, and
    /// UP/DOWN with op ≤ 49 leaves it unturned.
    /// </summary>
    public void rotateAgaintsTo(PlayerDirection pd,int op){
        this.pd = pd;

        if(pd == PlayerDirection.RIGHT || pd == PlayerDirection.LEFT){
            if(op > 49){
                transform.Rotate(new Vector3(0,0,90));
            }else{
                transform.Rotate(new Vector3(0,0,-90));
            }
        }else if(pd == PlayerDirection.UP || pd == PlayerDirection.DOWN){
            if(op > 49){
                transform.Rotate(new Vector3(0,0,180));
            }else{
                transform.Rotate(new Vector3(0,0,0));
            }
        }
        
    }

    /// <summary>
    /// It moves opposite to the player's heading at velocidadeDeslocamento units per second; RIGHT,
    /// for example, drifts it toward -x.
    /// </summary>
    private void deslocando(PlayerDirection pd){
        switch(pd){

            case PlayerDirection.RIGHT:
            transform.position-=new Vector3(velocidadeDeslocamento*Time.deltaTime,0,0);
            break;

            case PlayerDirection.LEFT:
            transform.position+=new Vector3(velocidadeDeslocamento*Time.deltaTime,0,0);
            break;

            case PlayerDirection.UP:
            transform.position-=new Vector3(0,velocidadeDeslocamento*Time.deltaTime,0);
            break;

            case PlayerDirection.DOWN:
            transform.position+=new Vector3(0,velocidadeDeslocamento*Time.deltaTime,0);
            break;
        }
    }

    void OnBecameInvisible(){
        Destroy(gameObject);
        
    }
}
