/*
 * Scrolls this object's text from right to left across the screen in a loop. PrepareToMove picks a
 * random wait and a random height and places the text at the start x. Update counts down the wait,
 * then moves the text to the end x over TIME_MAX seconds, then calls PrepareToMove again.
 */
using UnityEngine;

[System.Serializable]
public class MonoBarrageText : MonoBehaviour
{
    private static float
        HORIZATAL_START             = 1000,
        HORIZATAL_END               = -2100,
        TIME_MIN                    = 5,
        TIME_MAX                    = 10;
    /// <summary>
    /// Not assigned here, so it stays 0 and the wait before each pass is drawn between 0 and
    /// TIME_MIN seconds.
    /// </summary>
    private static float
        TIME_BEFORE_START;

    private float 
        _waitTimeLeft,
        _moveTimeLeft;

    public MonoBarrageText()
    {
    }

    public virtual void Awake()
    {
        PrepareToMove();
    }

    public virtual void Update()
    {
        if ( _waitTimeLeft      > 0 )
        {
            _waitTimeLeft       -= Time.deltaTime;
            if
            (
                _waitTimeLeft       <= 0
            )
            {
                _waitTimeLeft       = 0;
                // Each pass lasts TIME_MAX seconds, whatever the wait was.
                _moveTimeLeft       = TIME_MAX;
            }
        }
        if
        (
            _moveTimeLeft   > 0
        )
        {
            _moveTimeLeft           -= Time.deltaTime;
            if
            (
                _moveTimeLeft       <= 0
            )
            {
                PrepareToMove();
            }
            else
            {
                // The position is a linear interpolation from start to end: with 5 s left of 10, x
                // = -2100 + 0.5 * 3100 = -550.
                float
                    _position       = HORIZATAL_END + _moveTimeLeft / TIME_MAX * ( HORIZATAL_START - HORIZATAL_END );
                Vector3
                    temp            = transform.position;
                temp.x              = _position;
                transform.position  = temp;
            }
        }
    }

    public virtual void PrepareToMove()
    {
        // Setting the move time to 0 keeps Update from moving the text until the wait runs out.
        _waitTimeLeft                   = Random.Range( TIME_BEFORE_START, TIME_MIN );
        _moveTimeLeft                   = 0;
        float      height               =  -200;
        // Starting at -200 forces at least one draw, and drawing repeats while the height falls
        // between -300 and -190, so the text never starts in that band.
        for
        (
            ;
            height                      <   -190        &&
            height                      >   -300
            ;
            height                      = Random.Range( -0.5f * GlobalVars.GetScreenHeightForAspect(), 0.15f * GlobalVars.GetScreenHeightForAspect() )
        )
        {

        }
        transform.position              = new Vector3( HORIZATAL_START, height, transform.position.z );
    }
}
