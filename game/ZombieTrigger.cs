/*
 * Turns a zombie into a survivor on contact, or ends play. When the player, or an object with an
 * enabled FollowMovement, enters the trigger, a player holding the antidote gets a new survivor
 * linked into its chain and the zombie is destroyed; otherwise the player is sent "lose".
 */
using System;
using UnityEngine;

[Serializable]
public class ZombieTrigger : MonoBehaviour
{
    public GameObject survivorPrefab;
    public ParticleSystem poofParticle;
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        // A follower whose FollowMovement is disabled does not count as contact.
        if (other.gameObject.name == "Player" || (other.GetComponent(typeof(FollowMovement)) != null && ((FollowMovement)other.GetComponent(typeof(FollowMovement))).enabled))
            if (Player._this.hasAntidote())
            {
                GameObject chainChunk = (GameObject)Instantiate(survivorPrefab);
                ParticleSystem poof = (ParticleSystem)Instantiate(poofParticle);
                poof.transform.position = transform.position;
                Vector3 poofPosition = poof.transform.position;
                // A z of -1 puts the puff in front of sprites at z 0.
                poofPosition.z = -1;
                poof.transform.position = poofPosition;
                chainChunk.transform.position = transform.position;
                ((FollowMovement)chainChunk.GetComponent(typeof(FollowMovement))).target = Player._this.getLastChain();
                ((FollowMovement)chainChunk.GetComponent(typeof(FollowMovement))).enabled = true;
                // The survivor's target is read from getLastChain before this call adds it to the
                // chain.
                Player._this.addChain(chainChunk.transform);
                Destroy(gameObject);
            }
            else
                Player._this.SendMessage("lose");
    }
}
