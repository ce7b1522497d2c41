/*
 * Floating countdown label that sits above a boss player and shows a friend's remaining time.
 * SetTime must run before the first Update, since Update reads the player it stores. SetTime also
 * supplies the time and the VIP level, reveals the object from its zero scale and picks the plain
 * or VIP look. Update then moves the label with the player each frame, counts down only while the
 * level is not in action state and its in-level UI is enabled, and destroys the whole object once
 * the time runs out.
 */
using UnityEngine;

// boss uses this to count down the friend time for every goblin

public class MonoFriendTimeCountDown : MonoBehaviour
{

    private float _timeLeft;
    private int _friend_vip_level;
    private BasicPlayer _player;
    private Color _textColor;
    private int TIME_TEXT_VIP_POSITION_OFFSET;

    public MonoFriendTimeCountDown() { TIME_TEXT_VIP_POSITION_OFFSET = 25; }

	// Use this for initialization
	public virtual void Awake ()
    {
        // Kept invisible at zero scale until SetTime sets it to one.
        transform.localScale = Vector3.zero;

        (transform.Find("BG").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit");
        (transform.Find("VIPBG").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit");

        transform.Find("TimeText").renderer.materials[0].renderQueue = ParticleData.FRIEND_RENDER_QUEUE;
        transform.Find("TimeText").renderer.materials[0].shader = Shader.Find("lanraRa/Textured Text Shader With Color Effect");

        transform.Find("VIPLevelText").renderer.materials[0].renderQueue = ParticleData.FRIEND_RENDER_QUEUE;
        transform.Find("VIPLevelText").renderer.materials[0].shader = Shader.Find("lanraRa/Textured Text Shader With Color Effect");
    }

    public virtual void SetTime(float time, BasicPlayer player, int friend_vip_level)
    {
        _timeLeft = time;
        _player = player;
        _friend_vip_level = friend_vip_level;

        transform.localScale = Vector3.one;
        _textColor = CommonMenuUIData.ColorPink;
        // Any VIP level above zero swaps to the VIP background, shows the level number and loads a
        // different font for the time text.
        if (_friend_vip_level > 0)
        {
            _textColor = CommonMenuUIData.ColorOrchid;

            transform.Find("BG").localScale = Vector3.zero;
            transform.Find("VIPBG").localScale = Vector3.one;
            transform.Find("VIPLevelText").localScale = new Vector3(7, 7, 7);
            CommonMenuUIData.SetTextWithFont(transform.Find("VIPLevelText"), string.Empty + _friend_vip_level, _textColor, false);

            TextMesh thisText = transform.Find("TimeText").GetComponent("TextMesh") as TextMesh;
            thisText.font = AssetBundleDataV2.LoadAsset("FontsV2/Helvetica_40px_Dark_Purple_Font") as Font;
            // The renderer takes the new font's material, so render queue and shader are set again
            // below for that material.
            transform.Find("TimeText").renderer.material = thisText.font.material;
            // Moves the time text right by the offset from wherever it currently is, making room
            // for the VIP level text.
            transform.Find("TimeText").position += new Vector3(TIME_TEXT_VIP_POSITION_OFFSET, 0, 0);

            transform.Find("TimeText").renderer.materials[0].renderQueue = ParticleData.FRIEND_RENDER_QUEUE;
            transform.Find("TimeText").renderer.materials[0].shader = Shader.Find("lanraRa/Textured Text Shader With Color Effect");
        }
        else
        {
            transform.Find("BG").localScale = Vector3.one;
            transform.Find("VIPBG").localScale = Vector3.zero;
            transform.Find("VIPLevelText").localScale = Vector3.zero;
        }
        
    }
	
	// Update is called once per frame
	public virtual void Update ()
    {
        // follow the boss players
        transform.position = new Vector3(0, 230, -1) + _player.GetPosition();

        // Position is updated before this check, so the label keeps following the player even
        // while the countdown is frozen.
        if(MonoBasicLevel.levelManager.IsInActionState() || !MonoBasicLevel.levelManager.GetInLevelUI().IsEnabled())
        {
            return;
        }

        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;

            if (_timeLeft <= 0)
            {
                // destory the time when it is up
                Destroy();
            }
            else
            {
                int sec = (int)_timeLeft;
                // Seconds and tenths: 3.47 left gives sec 3 and dec (34.7 % 10) truncated to 4,
                // shown as 3:4.
                int dec = (int)((_timeLeft * 10) % 10);

                CommonMenuUIData.SetTextWithFont(transform.Find("TimeText"), sec + ":" + dec, _textColor, false);
            }
        }
    }

    public virtual void Destroy()
    {
        Destroy(this.gameObject);
    }
}
