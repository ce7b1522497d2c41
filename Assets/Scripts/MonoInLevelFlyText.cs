/*
 * Floating combat text that rises above a hit point, shows damage, healing, MISS or BLOCK, and
 * removes itself after one second. Init must be called once with a type code. It places the text
 * with an optional random jitter, chooses material, font and scale per type, and builds two
 * flashers, one for the text and one for the SuperCriticalEffect child. Update then lifts the
 * text, runs a short scale pop for normal and critical hits, starts both fades in the last half
 * second and destroys the object when its time is up.
 */
using System;
using UnityEngine;

// this class is deal with the number which fly out for tell players how many damages they had received

public class MonoInLevelFlyText : MonoBehaviour
{

    private int _type;
    private float _exitsTimeLeft;
    private Vector3 _targetPosition;

    /// <summary>
    /// Type codes accepted by Init; any other value throws there and in Update.
    /// </summary>
    public static int NORMAL_HURT = 0;
    public static int CRITICAL_HURT = 1;
    public static int SUPER_CRITICAL_HURT = 2;
    public static int CURE = 3;
    public static int MISS = 4;
    public static int BLOCK = 5;

    /// <summary>
    /// Lifetime in seconds; Update also divides the rise step by it, so the text climbs RISE_SPEED
    /// units over its whole life.
    /// </summary>
    private static float EXITS_TIME = 1.0f;
    private static float RISE_SPEED = 50;
    private static float RANDOMNESS = 20;

    private Flasher _flasher;
    private Flasher _effectFlasher;
    public static Color FADE_FLASH_COLOR = new Color(1, 1, 1, 0);
    public static float FADE_FLASH_UP_TIME = 0.5f;
    public static float FADE_FLASH_HOLD_TIME = 1.0f;
    public static float FADE_FLASH_DOWN_TIME = 0.0f;
    public static int FADE_FLASH_TIMES = 1;

    private static float CRITICAL_SCALE_TIME_TO_MAX = .05f;
    private float _orignalScale;
    private static float SCALE_RESTORE_TIME = 0.05f;
    private static float CRITICAL_SCALE_TIME_TO_RESTORE = .1f;

    public virtual void Init(string text, int type, Vector3 position)
    {
        this.Init(text, type, position, false);
    }

    public virtual void Init(string text, int type, Vector3 position, bool fixedPosition)
    {
        _type = type;

        // Starts 90 units above the given position and 10 units further along negative z.
        transform.position = position + new Vector3(0, 90, -10) ;
        
        Vector2 randomness = new Vector2();
        if(!fixedPosition)
        {
            // give a little bit obit 
            randomness = UnityEngine.Random.insideUnitCircle * RANDOMNESS;
            // Random offset of up to 20 units in x and y; it stays zero when fixedPosition is
            // true.
            Vector3 randomPosition = transform.position;
            randomPosition.x = randomPosition.x + randomness.x;
            randomPosition.y = randomPosition.y + randomness.y;
            transform.position = randomPosition;
        }

        _targetPosition = transform.position + new Vector3(randomness.x, randomness.y, 0);

        (this.GetComponent(typeof(TextMesh)) as TextMesh).text = text;

        _exitsTimeLeft = EXITS_TIME;

        if (type == NORMAL_HURT)
        {
            transform.renderer.material = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelHurt_Normal_M") as Material;
            transform.localScale = Vector3.one * 7.2f;
            // Starts at 7.2 and shrinks toward this scale during Update's first 0.05 seconds.
            _orignalScale = 6;
        }
        else if (type == CRITICAL_HURT)
        {
            transform.renderer.material = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelHurt_Critical_M") as Material;
            // Critical types start at zero scale so Update can grow them to twice their base scale
            // and back.
            transform.localScale = Vector3.one * 0;

            _orignalScale = 6.8f;
        }
        else if (type == SUPER_CRITICAL_HURT)
        {
            transform.renderer.material = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelHurt_SuperCritical_M") as Material;
            transform.localScale = Vector3.one * 0;

            _orignalScale = 8;

            // Only this type shows the effect child, but the child is still looked up for every
            // type when its flasher is built.
            transform.Find("SuperCriticalEffect").localScale = Vector3.one * 0.065f;
        }
        else if (type == CURE)
        {
            transform.renderer.material = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelHurt_Cure_M") as Material;
            transform.localScale = Vector3.one * 4.5f;

            _orignalScale = 4.5f;

            // Cure, MISS and BLOCK are raised a further 110 units and get no scale animation in
            // Update.
            transform.position += new Vector3(0, 110, 0);
        }
        else if (type == MISS)
        {
            (this.GetComponent(typeof(TextMesh)) as TextMesh).font = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelBM") as Font;
            (this.GetComponent(typeof(TextMesh)) as TextMesh).text = "MISS";

            transform.renderer.material = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelBM_Alpha_M") as Material;
            transform.localScale = Vector3.one * 4.5f;

            _orignalScale = 4.5f;

            transform.position += new Vector3(0, 110, 0);
        }
        else if (type == BLOCK)
        {
            (this.GetComponent(typeof(TextMesh)) as TextMesh).font = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelBM") as Font;
            (this.GetComponent(typeof(TextMesh)) as TextMesh).text = "BLOCK";

            transform.renderer.material = AssetBundleDataV2.LoadAsset("FontsV2/Singer Mears_InLevelBM_Alpha_M") as Material;
            transform.localScale = Vector3.one * 4.5f;

            _orignalScale = 4.5f;

            transform.position += new Vector3(0, 110, 0);
        }
        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        // Set after the per-type material, since assigning a material replaces the one these
        // settings would apply to.
        transform.renderer.materials[0].renderQueue = ParticleData.FRIEND_RENDER_QUEUE;
        transform.renderer.materials[0].shader = Shader.Find("lanraRa/Textured Text Shader With Color Effect");

        // Both flashers get the same fade color and timings and stay idle until Update starts
        // them.
        _flasher = new Flasher(transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer, FADE_FLASH_COLOR, FADE_FLASH_UP_TIME, FADE_FLASH_HOLD_TIME, FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
        _effectFlasher = new Flasher(transform.Find("SuperCriticalEffect").GetComponent(typeof(MeshRenderer)) as MeshRenderer, FADE_FLASH_COLOR, FADE_FLASH_UP_TIME, FADE_FLASH_HOLD_TIME, FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // rising up
        transform.position += new Vector3(0, Time.deltaTime / EXITS_TIME * RISE_SPEED, 0);

        // Elapsed time is EXITS_TIME minus time left; at 0.02 s elapsed the scale lerps 40% of the
        // way from its current value toward 6.
        if (_type == NORMAL_HURT)
        {
            if ((EXITS_TIME - _exitsTimeLeft) <= SCALE_RESTORE_TIME)
                transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.y, _orignalScale, (EXITS_TIME - _exitsTimeLeft) / SCALE_RESTORE_TIME);
            else
                transform.localScale = Vector3.one * _orignalScale;
        }
        else if(_type == CRITICAL_HURT || _type == SUPER_CRITICAL_HURT)
        {
            // Pop for criticals: up to 0.05 s it heads for double size (13.6 for a plain
            // critical), from 0.05 to 0.1 s back toward 6.8, then holds 6.8.
            if ((EXITS_TIME - _exitsTimeLeft) <= CRITICAL_SCALE_TIME_TO_MAX)
                transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.y, _orignalScale * 2, (EXITS_TIME - _exitsTimeLeft) / CRITICAL_SCALE_TIME_TO_MAX);
            else if ((EXITS_TIME - _exitsTimeLeft) > CRITICAL_SCALE_TIME_TO_MAX && (EXITS_TIME - _exitsTimeLeft) <= CRITICAL_SCALE_TIME_TO_RESTORE)
                transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.y, _orignalScale, (EXITS_TIME - _exitsTimeLeft - CRITICAL_SCALE_TIME_TO_MAX) / (CRITICAL_SCALE_TIME_TO_RESTORE - CRITICAL_SCALE_TIME_TO_MAX));
            else
                transform.localScale = Vector3.one * _orignalScale;
        }
        else if(_type == CURE || _type == MISS || _type == BLOCK)
        {
        }
        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        _flasher.Update();
        _effectFlasher.Update();

        // Time left drops after the scale step, so the first frame sees zero elapsed time and
        // keeps the starting scale.
        _exitsTimeLeft -= Time.deltaTime;
        if (_exitsTimeLeft <= 0) // destroy itself
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            // With 0.5 s left both fades start once; the IsFlashing check stops a restart on later
            // frames.
            if (_exitsTimeLeft <= FADE_FLASH_UP_TIME && !_flasher.IsFlashing())
            {
                _flasher.Start(FADE_FLASH_TIMES);
                _effectFlasher.Start(FADE_FLASH_TIMES);
            }
        }
    }
}
