/*
 * Holds the player's oxygen meter and status flags, which other code reaches through the static
 * _this. Each frame Update adds contamination*deltaTime to oxygen, caps it at 1 and starts lose
 * once it reaches 0; hurt and addOxygen also change it. gotAntidote adds speed for a while through
 * messages and swaps the music. win and lose disable PlayerController, play a one-second sequence,
 * then hand off to LevelHandler.
 */
using System;
using System.Collections;

[Serializable]
public class Player : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public static Player _this;
    public float contamination;
    public float oxygen = 1;
    public UnityEngine.ParticleSystem antidoteParticle;
    public UnityEngine.AudioSource music;
    public UnityEngine.AudioSource saa;
    private UnityEngine.GameObject hero;
    private bool superAntidote; // = false
    private bool gotHurt; // = false
    private bool inCloud; // = false
    private UnityEngine.Transform lastChain;

    public virtual void Awake()
    {
        _this = this;
        superAntidote = false;
        // The chain starts at the player itself until addChain records a newer link.
        lastChain = transform;
        hero = transform.Find("HeroModel").gameObject;
    }

    public virtual void addChain(UnityEngine.Transform obj)
        => lastChain = obj;

    public virtual UnityEngine.Transform getLastChain()
        => lastChain;

    public virtual void hurt(float amt)
    {
        // gotHurt allows only one hit per frame, and LateUpdate clears it; amt is added, so damage
        // must be negative.
        if (!gotHurt)
            oxygen = oxygen + amt;

        gotHurt = true;
    }

    public virtual bool isHurt()
        => gotHurt;

    public virtual void setCloud(bool @bool)
        => inCloud = @bool;

    public virtual bool isInCloud()
        => inCloud;

    public virtual IEnumerator gotAntidote(object args)
    {
        // args must be a float array: [0] is the speed added for the boost and [1] its length in
        // scaled seconds, and the same speed is taken away at the end.
        var values = (float[])args;
        float passedT = 0;
        music.Pause();
        saa.Play();
        antidoteParticle.Play();
        _this.SendMessage("playBoostAnimation");
        superAntidote = true;
        gameObject.SendMessage("addSpeed", values[0]);
        while (passedT < values[1])
        {
            passedT = passedT + UnityEngine.Time.deltaTime;
            yield return null;
        }
        saa.Pause();
        music.Play();
        gameObject.SendMessage("addSpeed", -values[0]);
        superAntidote = false;
        antidoteParticle.Stop();
    }

    public virtual bool hasAntidote()
        => superAntidote;

    public virtual void addOxygen(float amt)
    {
        oxygen = oxygen + amt;
        if (oxygen > 1)
            oxygen = 1;
    }

    public virtual void Update()
    {
        oxygen = oxygen + contamination * UnityEngine.Time.deltaTime;
        if (oxygen >= 1)
            oxygen = 1;
        else if (oxygen <= 0)
            StartCoroutine_Auto(lose());
    }

    public virtual void LateUpdate()
        => gotHurt = false;

    public virtual IEnumerator lose()
    {
        if (((PlayerController)gameObject.GetComponent("PlayerController")).enabled)
        {
            // Game time is frozen, so the spin runs on real elapsed time at 1000 degrees per
            // second for one second.
            UnityEngine.Time.timeScale = 0;
            float lastTime = UnityEngine.Time.realtimeSinceStartup;
            float passedT = 0;
            ((PlayerController)gameObject.GetComponent("PlayerController")).enabled = false;
            while (passedT < 1)
            {
                float now = UnityEngine.Time.realtimeSinceStartup;
                float elapsed = (now - lastTime);
                gameObject.transform.Rotate((UnityEngine.Vector3.back * 1000) * elapsed);
                passedT = passedT + elapsed;
                lastTime = now;
                yield return null;
            }
            UnityEngine.Time.timeScale = 1;
            LevelHandler.onLoss();
        }
    }

    public virtual IEnumerator win()
    {
        if (((PlayerController)gameObject.GetComponent("PlayerController")).enabled)
        {
            // Unlike lose, game time keeps running while the Win animation plays for one real
            // second.
            float lastTime = UnityEngine.Time.realtimeSinceStartup;
            float passedT = 0;
            ((PlayerController)gameObject.GetComponent("PlayerController")).enabled = false;
            hero.animation.CrossFade("Win", 0.2f);
            while (passedT < 1)
            {
                float now = UnityEngine.Time.realtimeSinceStartup;
                float elapsed = (now - lastTime);
                passedT = passedT + elapsed;
                lastTime = now;
                yield return null;
            }
            LevelHandler.onWin();
        }
    }
}
