/*
 * Runs a two-ball game in which touching a resting ball launches it away from the touch point.
 * Attach must run first: it builds both balls, the wall prefab and two sounds, reads the wall
 * positions, and resumes the hit count returned by MapMiniGameGeneralLogic.ApplyPieceLayout. Each
 * OnActivated call moves both balls by Time.deltaTime, bounces them off the walls, slows them down
 * and checks whether they touch. Every ball-to-ball hit adds to _collisionCount. Reaching
 * RequiredCollisions fades both balls and finishes the game; an unfinished count is saved in
 * OnSelected.
 */
using UnityEngine;

[System.Serializable]
public class Map12BPinballGame : BaseMiniGame
{
    private Transform _boundsTrans;
    private Transform _lhsTrans;
    private Transform _rhsTrans;
    /// <summary>
    /// Ball-to-ball hits so far. It starts from the value ApplyPieceLayout returns, so progress
    /// carries over between attaches.
    /// </summary>
    private int _collisionCount;
    
    /// <summary>
    /// Base launch speed in the parent's local units per second. RandomSpeed scales it by 0.8–1.2,
    /// so the defaults give 1440–2160.
    /// </summary>
    static public float LaunchSpeed = 1800f;
    /// <summary>
    /// Speed lost per second. A ball launched at 2160 stops after 2160 / 1500 = 1.44 s unless a hit
    /// pushes it.
    /// </summary>
    static public float Deceleration = 1500f;
    /// <summary>
    /// Spin in degrees per second equals the squared speed times this value. At a speed of 1800:
    /// 3,240,000 × 0.0001 = 324°/s.
    /// </summary>
    static public float SpinScale = 0.0001f;
    /// <summary>
    /// RandomSpeed turns the launch direction by a random angle within ±15°, given here in radians.
    /// </summary>
    static public float MaxLaunchAngle = 15*Mathf.Deg2Rad;
    
    static public int RequiredCollisions = 3;
    
    public Map12BPinballGame(MiniGameManager m)
        :base(m)
    {}
    
    /// <summary>
    /// Wall lines in the parent's local space: _up and _down are y values, _left and _right are x
    /// values.
    /// </summary>
    private float _up;
    private float _down;
    private float _left;
    private float _right;
    
    private PinballEntity _lhsPinball;
    private PinballEntity _rhsPinball;
    
    /// <summary>
    /// Sound A plays on launches and ball-to-ball hits; sound B plays on wall bounces.
    /// </summary>
    private AudioSource _hoodleAudioA;
    private AudioSource _hoodleAudioB;
    
    public override void Attach(Transform miniGameParent)
    {
        // The bounds prefab is only read for its "up", "down", "left" and "right" child markers.
        _boundsTrans = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/PinballBounds") as Object) as GameObject).transform;
        _lhsTrans = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/PinballLhs") as Object) as GameObject).transform;
        _rhsTrans = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/PinballRhs") as Object) as GameObject).transform;
        
        //Set parent
        _boundsTrans.parent = miniGameParent;
        _boundsTrans.localPosition = Vector3.zero;
        _lhsTrans.parent = miniGameParent;
        _rhsTrans.parent = miniGameParent;
        _lhsTrans.localPosition = Vector3.zero;
        _rhsTrans.localPosition = Vector3.zero;

        // Keeps x and y and sets z to -2 on both balls. Both then share the same z, so the
        // distance check in OnActivated depends only on x and y.
        _lhsTrans.localPosition = new Vector3(_lhsTrans.localPosition.x, _lhsTrans.localPosition.y, -2);
        _rhsTrans.localPosition = new Vector3(_rhsTrans.localPosition.x, _rhsTrans.localPosition.y, -2);
        
        // Passes both ball transforms to the shared logic and resumes from the hit count it
        // returns.
        _collisionCount = MapMiniGameGeneralLogic.ApplyPieceLayout(_lhsTrans, _rhsTrans);
        
        //Bound setup
        _up = _boundsTrans.Find("up").localPosition.y;
        _down = _boundsTrans.Find("down").localPosition.y;
        _left = _boundsTrans.Find("left").localPosition.x;
        _right = _boundsTrans.Find("right").localPosition.x;

        // The ultra-wide category replaces only the left and right walls and keeps the marker
        // values for up and down. The standard category replaces all four walls with fixed values.
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide) {
            _left = -552;
            _right = 551;
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard) {
            _up = 305;
            _down = -300;
            _left = -496;
            _right = 546;
		}
        
        // Both entities are created anew on every Attach, so no motion state is kept from an
        // earlier session.
        _lhsPinball = new PinballEntity();
        _rhsPinball = new PinballEntity();
        
        GameObject go = null;
        
        go = (Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/UI/HoodleA") 
                                         as GameObject)) as GameObject;
        go.transform.parent = miniGameParent;
        _hoodleAudioA = go.GetComponent(typeof(AudioSource)) as AudioSource;
        
        go = (Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/UI/HoodleB") 
                                         as GameObject)) as GameObject;        
        go.transform.parent = miniGameParent;
        _hoodleAudioB = go.GetComponent(typeof(AudioSource)) as AudioSource;
    }
    
    public override void OnSelected()
    {
        // Only an unfinished game saves its layout. Once the goal is reached, OnActivated calls
        // SetDefaultPieceLayout instead.
        if (_collisionCount < RequiredCollisions)
            MapMiniGameGeneralLogic.CapturePieceLayout(_lhsTrans, _rhsTrans, _collisionCount);
    }
    
    /// <summary>
    /// Moves the ball by velocity × deltaTime. If the ball crosses a wall, it is placed exactly
    /// touching that wall and the matching velocity part is flipped. Example: _left = -496, radius
    /// 40, x = -470 gives x - r = -510; the shift is 14, so x becomes -456. Left/right and up/down
    /// are else-if pairs, so at most one wall per axis is handled in a call.
    /// </summary>
    private void PinballMove(Transform t, PinballEntity entity)
    {
        t.localPosition = new Vector3(t.localPosition.x + entity.velocity.x*Time.deltaTime, t.localPosition.y, t.localPosition.z);
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y + entity.velocity.y*Time.deltaTime, t.localPosition.z);
        
        //Fricton & Bouncer
        if (t.localPosition.x - entity.radius <= _left) {
            t.localPosition = new Vector3(t.localPosition.x + (_left - 
                                                               (t.localPosition.x - entity.radius)), t.localPosition.y, t.localPosition.z);
            entity.velocity.x = -entity.velocity.x;

            PinballHoodleB();
        }
        else if (t.localPosition.x + entity.radius >= _right) {
            t.localPosition = new Vector3(t.localPosition.x - 
                                          (t.localPosition.x + entity.radius - _right), t.localPosition.y, t.localPosition.z);
            entity.velocity.x = -entity.velocity.x;
            
            PinballHoodleB();
        } 
      
        if (t.localPosition.y - entity.radius <= _down) {
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y + 
                                                             (_down - (t.localPosition.y - entity.radius)), t.localPosition.z);
            entity.velocity.y = -entity.velocity.y;
            
            PinballHoodleB();
        }
        else if (t.localPosition.y + entity.radius >= _up) {
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y - 
                                          (t.localPosition.y + entity.radius - _up), t.localPosition.z);
            entity.velocity.y = -entity.velocity.y;
            
            PinballHoodleB();
        }
        
        // exp is the speed removed this call. A speed below exp drops straight to zero instead of
        // reversing. Example: dt = 0.02 gives exp = 30; a speed of 20 stops, and a speed of 100
        // becomes 70.
        float exp = Deceleration * Time.deltaTime;
        if (entity.velocity.sqrMagnitude < exp*exp)
            entity.velocity = Vector2.zero;
        else
            entity.velocity = entity.velocity + entity.velocity.normalized * -exp;
    
        //Rotation
        t.Rotate(Vector3.forward * entity.velocity.sqrMagnitude * SpinScale * Time.deltaTime);
    }
    
    public override void OnActivated()
    {
        // The code treats Vector3.zero as "this ball is not touched".
        Vector3 lhs = _miniGameManager.GetTouchWorldPoint(_lhsTrans);
        Vector3 rhs = _miniGameManager.GetTouchWorldPoint(_rhsTrans);
        if (lhs != Vector3.zero || rhs != Vector3.zero)
            _miniGameManager.Block();
        
        Vector3 worldOffset = Vector3.zero;
        Vector2 velocity = Vector2.zero;
        
        // New launches are accepted only while both balls are at rest. Touches during motion just
        // block input.
        if (_lhsPinball.velocity == Vector2.zero && _rhsPinball.velocity == Vector2.zero) {
            if(lhs != Vector3.zero) {
                // The offset points from the touch to the ball's centre, in the parent's local
                // space, so the ball flies away from the finger. Example: ball at (100,0), touch
                // at (80,0) gives (20,0), a launch toward +x.
                worldOffset = _lhsTrans.localPosition - 
                              _lhsTrans.parent.InverseTransformPoint(lhs);
                // Each launch also moves the ball to the next sprite, using frame % 4. The
                // container therefore needs at least four sprites.
                velocity = RandomSpeed(new Vector2(worldOffset.x, worldOffset.y));
                _lhsPinball.velocity = velocity;
                (_lhsTrans.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = 
                    (_lhsTrans.GetComponent(typeof(MonoSpriteContainer)) as MonoSpriteContainer)
                    .sprites[(_lhsPinball.frame = (_lhsPinball.frame + 1)) % 4];
            }
            
            if (rhs != Vector3.zero) {
                worldOffset = _rhsTrans.localPosition - 
                              _rhsTrans.parent.InverseTransformPoint(rhs);
                velocity = RandomSpeed(new Vector2(worldOffset.x, worldOffset.y));
                _rhsPinball.velocity = velocity;
                (_rhsTrans.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = 
                    (_rhsTrans.GetComponent(typeof(MonoSpriteContainer)) as MonoSpriteContainer)
                    .sprites[(_rhsPinball.frame = (_rhsPinball.frame + 1)) % 4];
            }
            
            if(lhs != Vector3.zero || rhs != Vector3.zero)
                PinballHoodleA();
        }
        
        // Both balls move on every call, touched or not, so motion and deceleration keep running.
        PinballMove(_lhsTrans, _lhsPinball);
        PinballMove(_rhsTrans, _rhsPinball);
        
        // cpos points from the right ball to the left one. A hit counts when the squared distance
        // is at most the product of the two radii. With equal radii r, that means a centre
        // distance of at most r.
        Vector3 cpos = _lhsTrans.localPosition - _rhsTrans.localPosition;
        if (cpos.sqrMagnitude <= _lhsPinball.radius*_rhsPinball.radius) {
            PinballHoodleA();

            // Counts every call on which the balls overlap. A hit that does not separate them
            // within one call is counted again.
            if (++_collisionCount >= RequiredCollisions) {
                _lhsTrans.animation.Play("pinball_fade");
                _rhsTrans.animation.Play("pinball_fade");
      
                _miniGameManager.FinishGame();
                MapMiniGameGeneralLogic.SetDefaultPieceLayout();
            }
            else {
                _lhsTrans.animation.Play("pinball_bounce");
                _rhsTrans.animation.Play("pinball_bounce");
      
                // Below the goal, the balls are pushed apart along cpos instead of fading.
                ApplyDiff(cpos);
            }
        }
    }
    
    /// <summary>
    /// Each ball keeps half its velocity and is pushed along the separation axis by 0.8 × (|vL| +
    /// |vR|). Example: vL = (100,0), vR = 0, dir = (-10,0) gives a push of 80, so L = (50,0) +
    /// (-80,0) = (-30,0) and R = (80,0). If dir is zero, normalized is zero and only the halving
    /// applies.
    /// </summary>
    private void ApplyDiff(Vector3 dir)
    {
        Vector2 toLhs = new Vector2(dir.x, dir.y);
        Vector2 toRhs = new Vector2(-dir.x, -dir.y);
        
        float lhsMag = _lhsPinball.velocity.magnitude * 0.8f;
        float rhsMag = _rhsPinball.velocity.magnitude * 0.8f;
        
        _lhsPinball.velocity = _lhsPinball.velocity * 0.5f;
        _rhsPinball.velocity = _rhsPinball.velocity * 0.5f;
        
        _lhsPinball.velocity = _lhsPinball.velocity + toLhs.normalized * (lhsMag + rhsMag);
        _rhsPinball.velocity = _rhsPinball.velocity + toRhs.normalized * (lhsMag + rhsMag);
        
    }
    
    /// <summary>
    /// Picks a speed of LaunchSpeed × 0.8–1.2 and turns the direction angle from Atan2 by up to
    /// ±MaxLaunchAngle. A zero dir gives Atan2(0,0) = 0, so the launch is centred on +x.
    /// </summary>
    private Vector2 RandomSpeed(Vector2 dir)
    {        
        float speed = Random.Range(0.8f, 1.2f)*LaunchSpeed;
        float baseDir = Mathf.Atan2(dir.y, dir.x);
        
        float randomRad = Random.Range(-MaxLaunchAngle, MaxLaunchAngle);
        
        float randomDir = baseDir + randomRad;
        return new Vector2(speed*Mathf.Cos(randomDir), speed*Mathf.Sin(randomDir));
    }
    
    /// <summary>
    /// Both sound helpers play nothing while sound is muted.
    /// </summary>
    private void PinballHoodleA()
    {
        if (!AudioGeneralLogicV2.IsSoundMuted())
            _hoodleAudioA.Play();
    }
    
    private void PinballHoodleB()
    {
        if (!AudioGeneralLogicV2.IsSoundMuted())
            _hoodleAudioB.Play();
    }
}
