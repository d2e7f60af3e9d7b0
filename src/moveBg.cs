/*
 * Scrolls this renderer's main texture each physics step in one of four directions. A direction
 * request from player starts the mask's fade and is stored as pending. It only takes effect while
 * the mask's fade state is down, so the swap happens behind the overlay.
 */
using UnityEngine;


public class moveBg : MonoBehaviour
{

    private Material espacoBg;

    private float speed;

    private float offset;

    private int sentidoAntes;
    private int sentidoDepois;
    private alfa alfaComponent;

    public GameObject mask;
   

    // Start is called before the first frame update
    void Start()
    {
        sentidoAntes=1;
        sentidoDepois=1;
       
        espacoBg =  GetComponent<Renderer>().material;

        alfaComponent = mask.GetComponent<alfa>();

        speed = 5f;
        
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // offset only grows, by 0.005 per step. On a new axis the accumulated value moves across,
        // so the old axis jumps back to 0.
        offset += speed * 0.001f;
        Vector2 dir = Vector2.zero;

        if(alfaComponent.getFadingState() == FadingState.down)
        {
            sentidoAntes= sentidoDepois;
        }

        //1-2 cima e baixo (invertido)
        //3-4 esquerda e direita
        switch(sentidoAntes){
        case 1:dir= new Vector2(0,offset);break;
        case 2:dir= new Vector2(0,-offset);break;
        case 3:dir=new Vector2(offset,0);break;
        case 4:dir = new Vector2(-offset,0);break;

        }

        espacoBg.SetTextureOffset("_MainTex", dir);
    }
    
   

    /// <summary>
    /// A request equal to the current direction is ignored. A new one during a fade overwrites the
    /// pending value, and the repeated doFading is ignored by the mask.
    /// </summary>
    public void mudarSentido(int sentido){

        if(sentidoAntes!=sentido)
        {
            mask.SendMessage("doFading");
            sentidoDepois = sentido; 
        }
        
    }
}
