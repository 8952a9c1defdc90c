/*
 * A temporary weapon display that holds a limited clip for one of four gun types, shows how many
 * rounds are left and turns clicks or touches into raycast shots. Awake finds the hand sprites by
 * path, and Start applies Control.gunType and subscribes to EventManager input events. Each Shoot
 * spends one round, plays recoil, sound and muzzle flash, and passes the hit to a coroutine for
 * the gun type: a direct hit, a thrown boomerang, three harpoons or a rocket. When the clip is
 * empty it awards bonus coins and score from Control.shotKillCount, slides off screen and destroys
 * itself; OnDestroy unsubscribes and resets the shared Control flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UI_bullet : MonoBehaviour {

    [System.NonSerialized]
    public static UI_bullet instance;

    public TextMesh bulletText;
    public Transform hand;
    public AudioSource audioSource;
    /// <summary>
    /// Limits which layers the shot raycast can hit.
    /// </summary>
    public LayerMask layerMask;

    public GameObject[] spriteHand;
    [HideInInspector]
    public VALVIVEXSprite rocket;
    [HideInInspector]
    public VALVIVEXSprite arrow;

    /// <summary>
    /// Decremented once per shot, even when the raycast misses; reaching zero ends the clip.
    /// </summary>
    protected int ammo = 10;
    /// <summary>
    /// Held as a float so CheckPrize divides in floating point, for example 7 kills of 10 gives 70.
    /// </summary>
    protected float clipSize;
    protected float moveInPos;
    protected float moveOutPos;

    protected GUNTYPE gunType=GUNTYPE.HANDGUN;
    /// <summary>
    /// Cleared by ShootDelay to stop shots while a slower weapon reloads.
    /// </summary>
    protected bool canShoot = true;
    protected bool init;

    public virtual void Awake()
    {
        instance = this;

        // AssignHand's lookup paths start with "UI_bullet/", so this rename must happen before
        // AssignHand runs.
        gameObject.name = "UI_bullet";

        // The kill counter restarts for each clip, because CheckPrize measures kills against this
        // clip's size.
        Control.shotKillCount = 0;

        if (audioSource.mute != MainAudioSource.mainAudioSource.mute)
            audioSource.mute = MainAudioSource.mainAudioSource.mute;

        AssignHand();
    }

    public virtual IEnumerator Start()
    {
        Control.handgunMode = true;
        Init(Control.gunType);

        // OnDestroy removes these handlers; removal matches on target and method, so the new
        // delegate instances there still detach these.
        EventManager.OnMouseClick += new EventManager.GameEvent(OnMouseClick);
        EventManager.OnTouchBegan += new EventManager.GameEvent(OnTouchBegan);

        // The tutorial check waits half a second after the display appears.
        yield return new WaitForSeconds(0.5f);
        CheckTutorial();
    }

    public virtual void OnDestroy()
    {
        EventManager.OnMouseClick -= new EventManager.GameEvent(OnMouseClick);
        EventManager.OnTouchBegan -= new EventManager.GameEvent(OnTouchBegan);
		
		ControlCannon.instance.ResetRecreateBall();

        Control.handgunMode = false;

        Control.shotKillCount=0;
    }

    public virtual void Init(GUNTYPE _gunType)
    {
        gunType = _gunType;
        iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", 0 }, { "time", 0.4f } });
        // Interface must run before the slide-in tween, because it sets moveInPos.
        Interface();

        iTween.MoveTo(this.gameObject, new Hashtable() { { "y", moveInPos }, { "time", 0.5f } });

        // Example: a handgun at ammo level 2 holds 10 + 2*3 = 16 rounds.
        clipSize = GetClipSize(gunType, UserData.Instance().GetAmmo());

        SetBullet((int)clipSize);

        ShowBullet();
        // The enum value is used as the sprite index; index 2 also shows the arrow and index 3 the
        // rocket.
        showHand((int)gunType);
    }

    public virtual void OnMouseClick()
    {
        if (Control.gameState == "PLAY" && !Control.pause)
            Shoot(Input.mousePosition);
    }

    public virtual void OnTouchBegan()
    {
        if (Control.gameState == "PLAY" && !Control.pause)
            Shoot(Input.touches[0].position);
    }

    public virtual void SetBullet(int count)
    {
        ammo = count;
    }

    protected virtual void ShowBullet()
    {
        ShowBullet(ammo);
    }

    protected virtual void ShowBullet(int _count)
    {
        // Pads to two digits, so 7 rounds shows as "X 07".
        bulletText.text = "X " + string.Format("{0:00}", _count);
    }


    public virtual void Shoot(Vector3 pos)
    {
        if (Control.gameState == "PLAY" && canShoot && ammo > 0)
        {
            Recoil();

            RaycastHit hit;

            // A shot that hits nothing on the mask still uses a round below.
            if (Physics.Raycast(Camera.mainCamera.ScreenPointToRay(pos), out hit, Mathf.Infinity, layerMask))
            {
                Debug.Log("shoot gun at" + hit.collider.name);

                StartCoroutine(ShootWithType(gunType, hit));
            }

            ammo--;
            ShowBullet();

            // CheckPrize runs before MoveOut, so the bonus is counted while this object still
            // exists.
            if (ammo <= 0)
            {
                CheckPrize();
                MoveOut();
            }
        }
    }

    //for recoil
    protected virtual void Recoil()
    {
        PlaySound();
        FxGunShot();

        int sideA = 0;
        Quaternion rotation = hand.localRotation;
        rotation.z = sideA;
        hand.localRotation = rotation;
        // The ammo count is checked before it is decremented, so ammo 1 means the last shot; that
        // shot gets no return callback and the hand stays tilted while MoveOut takes over.
        if (gunType == GUNTYPE.BOOMERANG)
            if (ammo > 1) iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", 60 }, { "time", 0.1f }, { "easetype", "easeInSine" }, { "oncomplete", "BoomerangRecoilComplete" } });
            else iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", 60 }, { "time", 0.1f }, { "easetype", "easeInSine" } });
        else if (gunType == GUNTYPE.RPG)
            if (ammo > 1) iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", -30 }, { "time", 0.3f }, { "easetype", "easeInSine" }, { "oncomplete", "RPGRecoilComplete" } });
            else iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", -45 }, { "time", 0.1f }, { "easetype", "easeInSine" } });
        else if (gunType == GUNTYPE.HARPOON)
            if (ammo > 1) iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", -30 }, { "time", 0.3f }, { "easetype", "easeInSine" }, { "oncomplete", "HarpoonRecoilComplete" } });
            else iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", -12 }, { "time", 0.2f }, { "easetype", "easeInSine" } });
        else
            if (ammo > 1) iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", -12 }, { "time", 0.1f }, { "easetype", "easeInSine" }, { "oncomplete", "RecoilComplete" } });
            else iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", -12 }, { "time", 0.1f }, { "easetype", "easeInSine" } });
    }

    /// <summary>
    /// Brings the hand back upright over 0.2 s after a handgun recoil.
    /// </summary>
    protected virtual void RecoilComplete()
    {
        iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", 0 }, { "time", 0.2f } });
    }

    protected virtual void MoveOut()
    {
        iTween.MoveTo(this.gameObject, new Hashtable() { { "y", moveOutPos }, { "time", 0.5f }, { "oncomplete", "MoveOutComplete" } });
        iTween.RotateTo(hand.gameObject, new Hashtable() { { "z", -40 }, { "time", 0.5f } });


    }

    protected virtual void MoveOutComplete()
    {
        // Destroying the object runs OnDestroy, which detaches the input handlers.
        MonoBehaviour.Destroy(this.gameObject);
    }

    protected virtual void PlaySound()
    {
        if (gunType == GUNTYPE.HANDGUN)
        {
            // The integer Random.Range(0, 2) returns 0 or 1, so each handgun clip is picked half
            // the time.
            if (Random.Range(0, 2) < 1)
                audioSource.clip = SoundBank.soundBank.sound[40];
            else
                audioSource.clip = SoundBank.soundBank.sound[41];
        }

        else if (gunType == GUNTYPE.BOOMERANG)
            audioSource.clip = SoundBank.soundBank.sound[52];

        else if (gunType == GUNTYPE.HARPOON)
            audioSource.clip = SoundBank.soundBank.sound[53];

        else if (gunType == GUNTYPE.RPG)
            audioSource.clip = SoundBank.soundBank.sound[54];

        audioSource.Play();
    }

    protected virtual void CheckPrize()
    {
        // Example: a handgun clip of 10 with 8 kills gives 80 (killing spree) and 10 kills is
        // perfect; a boomerang clip of 5 needs 12.5, so at least 13 kills.
        float killshotCount = (100 * (Control.shotKillCount / clipSize));

        Debug.Log("killshotCount = " + killshotCount);

        if (gunType == GUNTYPE.HANDGUN)
        {
            if (Control.shotKillCount >= clipSize)
            {
                ObjectiveControl.Instance().ShowNotification("PERFECT SHOTS BONUS + 50 COINS  + 500Pts");
                Control.coinGet += 50;
                Control.score += 500;
            }
            else if (killshotCount >= 80)
            {
                ObjectiveControl.Instance().ShowNotification("KILLING SPREE BONUS + 10 COINS  + 100Pts");
                Control.coinGet += 10;
                Control.score += 100;
            }
        }
        else if (gunType == GUNTYPE.BOOMERANG)
        {
            if (Control.shotKillCount >= clipSize * 2.5f)
            {
                ObjectiveControl.Instance().ShowNotification("KILLING SPREE BONUS + 20 COINS   + 250Pts");
                Control.coinGet += 20;
                Control.score += 250;
            }
        }
    }

    protected virtual string GetHandSprite(GUNTYPE _gunType)
    {
        // An unknown type leaves this null, and the concatenation below then returns just ".png".
        string spriteName = null;

        if (_gunType == GUNTYPE.HANDGUN)
            spriteName = "handgun";

        else if (_gunType == GUNTYPE.BOOMERANG)
            spriteName = "boomerang";

        else if (_gunType == GUNTYPE.HARPOON)
            spriteName = "harpoon";

        else if (_gunType == GUNTYPE.RPG)
            spriteName = "RPG";

        return spriteName + ".png";
    }

    public virtual int GetClipSize()
    {
        return GetClipSize(gunType, UserData.Instance().GetAmmo());
    }

    /// <summary>
    /// Base size plus a per-level bonus for each gun; any other type returns 0.
    /// </summary>
    public virtual int GetClipSize(GUNTYPE _gunType, int _level)
    {
        if (_gunType == GUNTYPE.HANDGUN)
            return 10 + _level * 3;

        else if (_gunType == GUNTYPE.BOOMERANG)
            return 5 + _level * 1;

        else if (_gunType == GUNTYPE.HARPOON)
            return 6 + _level * 2;

        else if (_gunType == GUNTYPE.RPG)
            return 3 + _level * 1;
        return 0;
    }
    void Interface()
    {
        moveInPos = UICam.instance.InterfaceSize();
        // The off-screen target mirrors the on-screen height, one unit further down.
        moveOutPos = -1 - UICam.instance.InterfaceSize();
    }

    void AssignHand()
    {
        // Replaces any inspector array with the four children found by path, sprite00 to sprite03,
        // all hidden until showHand runs.
        spriteHand = new GameObject[4];

        for (int i = 0; i < 4; i++)
        {
            spriteHand[i] = GameObject.Find("UI_bullet/Hand/sprite" + string.Format("{0:00}", i));
            spriteHand[i].SetActive(false);
        }

        rocket = (VALVIVEXSprite)GameObject.Find("UI_bullet/Hand/rocket").GetComponent(typeof(VALVIVEXSprite));
        rocket.gameObject.SetActive(false);
        arrow = (VALVIVEXSprite)GameObject.Find("UI_bullet/Hand/arrow").GetComponent(typeof(VALVIVEXSprite));
        arrow.gameObject.SetActive(false);
    }

    void showHand(int _id)
    {
        spriteHand[_id].SetActive(true);
        if (_id == 3) rocket.gameObject.SetActive(true);
        else if (_id == 2) arrow.gameObject.SetActive(true);
    }

    void CheckTutorial()
    {
        CheckTutorial(gunType);
    }
    void CheckTutorial(GUNTYPE _gunType)
    {
        // Each gun type's tutorial prefab is created at most once; the Control flag blocks it
        // after that.
        if (_gunType == GUNTYPE.HANDGUN)
        {
            if (!Control.tutorialHandgun)
            {
                MonoBehaviour.Instantiate(Resources.Load("UI_Tutorial_Handgun"));
                Control.tutorialHandgun = true;
            }
        }
        else if (_gunType == GUNTYPE.BOOMERANG)
        {
            if (!Control.tutorialBoomerang)
            {
                MonoBehaviour.Instantiate(Resources.Load("UI_Tutorial_Boomerang"));
                Control.tutorialBoomerang = true;
            }
        }
        else if (_gunType == GUNTYPE.HARPOON)
        {
            if (!Control.tutorialHarpoon)
            {
                MonoBehaviour.Instantiate(Resources.Load("UI_Tutorial_Harpoon"));
                Control.tutorialHarpoon = true;
            }
        }

        else if (_gunType == GUNTYPE.RPG)
        {
            if (!Control.tutorialRPG)
            {
                MonoBehaviour.Instantiate(Resources.Load("UI_Tutorial_RPG"));
                Control.tutorialRPG = true;
            }
        }
    }

    IEnumerator ShootWithType(GUNTYPE _gunType, RaycastHit _hit)
    {
        Enemy enemy = null;

        // The handgun hits at once; hitting anything not tagged Enemy resets the combo.
        if (_gunType == GUNTYPE.HANDGUN)
        {
            if (_hit.collider.tag == "Enemy")
            {
                enemy = (Enemy)_hit.collider.gameObject.GetComponent(typeof(Enemy));

                enemy.OnHit(BallType.NORMAL);
            }
            else Control.ResetCombo();
        }
        else if (_gunType == GUNTYPE.BOOMERANG)
        {
            // The boomerang locks firing for 0.5 s and launches from the right camera point,
            // toward the hit point as seen from the main camera.
            StartCoroutine(ShootDelay(0.5f));

            GameObject ball = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Boomerang"));

            ball.transform.position = MoveCam.instance.rightCamTransform.position;

            Vector3 direction = _hit.point - Camera.mainCamera.transform.position;

            ball.rigidbody.AddForce(direction.normalized * 120);
        }
        else if (_gunType == GUNTYPE.HARPOON)
        {
            StartCoroutine(ShootDelay(1));

            arrow.gameObject.SetActive(false);

            // Fires three harpoons 0.15 s apart at the same hit.
            for (int i = 0; i < 3; i++)
            {
                StopCoroutine("ShootHarpoon");
                StartCoroutine("ShootHarpoon", _hit);
                yield return new WaitForSeconds(0.15f);
            }
        }
        else if (_gunType == GUNTYPE.RPG)
        {
            StartCoroutine(ShootDelay(1));

            ShootRocket(_hit);
        }
    }

    void ShootHarpoon(RaycastHit _hit)
    {
        PlaySound();
        FxGunShot();
        GameObject ball = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Harpoon"), MoveCam.instance.harpoonTransform.position, Quaternion.identity);

        Vector3 direction = _hit.point - Camera.mainCamera.transform.position;
        // Up to ±0.035 of random spread is added to the unit direction on each axis, and y gets an
        // extra 2.5 of lift.
        Vector3 spread = new Vector3(Random.Range(-0.035f, 0.035f), Random.Range(-0.035f, 0.035f), Random.Range(-0.035f, 0.035f));
        direction = direction.normalized + spread;
        ball.transform.LookAt(_hit.point);
        ball.rigidbody.AddForce(direction.x * 120, 2.5f + direction.y * 120, direction.z * 120);
    }

    void ShootRocket(RaycastHit _hit)
    {
        PlaySound();
        rocket.gameObject.SetActive(false);
        
        GameObject ball = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Rocket"), MoveCam.instance.rightCamTransform.position, Quaternion.identity);

        Vector3 direction = _hit.point - Camera.mainCamera.transform.position;
        Vector3 spread = new Vector3(Random.Range(-0.035f, 0.035f), Random.Range(-0.035f, 0.035f), Random.Range(-0.035f, 0.035f));
        direction = direction.normalized;
        ball.transform.LookAt(_hit.point);
        // The rocket is pushed with force 50 along the unit direction from the camera to the hit
        // point.
        ball.rigidbody.AddForce(direction * 50);
    }

    /// <summary>
    /// The handgun never calls this, so only the other guns have a firing lockout; for the RPG the
    /// rocket sprite reappears when the lockout ends.
    /// </summary>
    public virtual IEnumerator ShootDelay(float sec)
    {
        canShoot = false;

        yield return new WaitForSeconds(sec);

        if (gunType == GUNTYPE.RPG) rocket.gameObject.SetActive(true);

        canShoot = true;
    }

    public virtual void Blast(object _pos, object _radius)
    {
        // The arguments arrive as objects; Convert.ToSingle accepts any numeric radius.
        Collider[] hitColliders = Physics.OverlapSphere((Vector3)_pos, System.Convert.ToSingle(_radius));

        for (int i = 0; i < hitColliders.Length; i++)
        {
            // Skips colliders that Unity reports as destroyed.
            if (!hitColliders[i])
                continue;

            if (hitColliders[i].tag == "Enemy")
            {
                Enemy enemy = (Enemy)hitColliders[i].gameObject.GetComponent(typeof(Enemy));

                enemy.OnHit(BallType.CANNON);
            }
        }
    }

    public virtual void FxGunShot()
    {
        GameObject fx = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Fx_GunShot"));

        // The spawned flash is raised by half the interface size above its prefab height.
        float spriteSize = UICam.instance.InterfaceSize() / 2;

        float height = fx.transform.position.y + spriteSize;

        Vector3 pos = fx.transform.position;
        pos.y = height;
        fx.transform.position = pos;
    }

    public virtual void Main()
    {
    }
}
