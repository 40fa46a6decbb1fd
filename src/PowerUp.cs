/*
 * Base for timed pickups: an uncollected power-up is destroyed after lifeTime seconds. A collected
 * one calls StartEffect on the player that touched it, then after effectDuration seconds calls
 * EndEffect and destroys itself. Subclasses supply _Start, _Update and the two effect hooks, and
 * the constructor takes both durations. Subclasses change the target through the weight and
 * hit-force helpers.
 */
using Rewired;
using UnityEngine;

public abstract class PowerUp : MonoBehaviour
{
    protected abstract void _Start();
    protected abstract void _Update();

    protected EightPlayersExample_Player2 target;

    protected float creationTime;
    protected float lifeTime;

    protected float effectStartTime;
    protected float effectDuration;

    protected bool canBePickedUp = true;

    protected abstract void StartEffect();
    protected abstract void EndEffect();

    protected PowerUp(float lifeTime, float effectDuration)
    {
        this.lifeTime = lifeTime;
        this.effectDuration = effectDuration;
    }

    public void ApplyEffect(EightPlayersExample_Player2 target)
    {
        effectStartTime = Time.time;
        this.target = target;

        StartEffect();
    }

    void Start()
    {
        creationTime = Time.time;
        _Start();
    }

    void Update()
    {
        float currentTime = Time.time;

        // target stays null until pickup, so it selects which timer applies.
        if (target == null)
        {
            if (currentTime - creationTime > lifeTime)
            {
                Destroy(gameObject);
                return;
            }
        }
        else if (currentTime - effectStartTime > effectDuration)
        {
            EndEffect();
            Destroy(gameObject);
            return;
        }

        // _Update runs every frame both before and after pickup, until the object is destroyed.
        _Update();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player") && canBePickedUp)
        {
            // Clearing the flag makes the pickup work once; the object only hides its mesh and
            // stays alive to time the effect.
            canBePickedUp = false;
            gameObject.GetComponent<MeshRenderer>().enabled = false;

            // Requires the collider's transform to have a parent.
            Debug.Log("Collected by: " + collider.transform.parent.name);
            target = collider.gameObject.GetComponent<EightPlayersExample_Player2>();
            ApplyEffect(target);
        }
    }

    protected float GetTargetWeight()
    {
        return target.playerWeight;
    }

    protected void SetTargetWeight(float value)
    {
        target.playerWeight = value;
    }

    protected float GetTargetHitStrength()
    {
        return target.hitForce;
    }

    protected void SetTargetHitStrength(float value)
    {
        target.hitForce = value;
    }

    protected float GetTargetFriction()
    {
        return 0;
    }

    protected void SetTargetFriction(float value)
    {
    }
}
