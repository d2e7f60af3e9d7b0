/*
 * Drives the overlay's alpha through a fade cycle. doFading moves state from none to up, Update
 * raises alpha to 1 and switches to down, then lowers it to 0.6 and returns to none. moveBg swaps
 * scroll direction while state is down, and gc and player only act while it is none. acender steps
 * alpha separately from 0 to 0.6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum FadingState {
        up,
        down,
        none
}
public class alfa : MonoBehaviour
{

    private SpriteRenderer bgSr;

    public bool canFading;
    public bool isFadingDown;

    public FadingState state;

     void Start()
     {
         isFadingDown =false;
         canFading = true;
         state = FadingState.none;

         bgSr = GetComponent<SpriteRenderer>();
     }

     void Update()
         {
 
             // canFading false marks a fade in progress. doFading clears it, and Update sets it
             // again once the cycle ends.
             if(!canFading)
             {
                if(!isFadingDown)
                {
                    // The step is current alpha times deltaTime, so alpha grows by a factor of (1
                    // + deltaTime) per frame. From 0.6 at 60 fps it reaches 1 in about 31 frames;
                    // an alpha of 0 would not rise.
                    bgSr.color=bgSr.color + new Color(1,1,1,bgSr.color.a) * Time.deltaTime;

                    if (bgSr.color.a >= 1)
                    {
                        isFadingDown=true;
                        state = FadingState.down;
                        
                    }
                }
                else
                {

                    bgSr.color=bgSr.color - new Color(1,1,1,bgSr.color.a) * Time.deltaTime;
     
                     if (bgSr.color.a <= 0.6f)
                     {

                        // The proportional step lands below 0.6, so alpha is snapped back to 0.6
                        // and the colour to white.
                        bgSr.color=new Color(1,1,1,0.6f);

                        isFadingDown=false;
                        canFading = true;
                        state = FadingState.none;
                     }

                }
             }
         }

    /// <summary>
    /// A call made while a fade runs is ignored, so each cycle starts only once.
    /// </summary>
    private void doFading()
    {
        if(canFading)
        {
            canFading=false;
            state = FadingState.up;
        }
            
    }

    public FadingState getFadingState()
    {
        return state;
    }

    private void acender()
    {
        StartCoroutine("acendeu");
    }
    /// <summary>
    /// The alpha goes 0, 0.2, 0.4, 0.6 over 0.7 s. Colour is kept, and state is not touched.
    /// </summary>
    IEnumerator acendeu()
    {
        
        bgSr.color=new Color(bgSr.color.r,bgSr.color.g,bgSr.color.b,0f);
        yield return new WaitForSeconds (0.3f);

        bgSr.color=new Color(bgSr.color.r,bgSr.color.g,bgSr.color.b,0.2f);
        yield return new WaitForSeconds (0.2f);

        bgSr.color=new Color(bgSr.color.r,bgSr.color.g,bgSr.color.b,0.4f);
        yield return new WaitForSeconds (0.2f);

         bgSr.color=new Color(bgSr.color.r,bgSr.color.g,bgSr.color.b,0.6f);
    }
}
