/*
 * Reports cargo damage to the mission manager whenever the player-flagged object hits something
 * not tagged Player or Default.
 */
using Assets.Source.Missions;
using UnityEngine;

public class CargoDamage : MonoBehaviour
{

    public bool isPlayer = true;
    
    
    void OnCollisionEnter(Collision coll)
    {
        if (isPlayer && coll.gameObject.tag != "Player" && coll.gameObject.tag != "Default")
        {
            MissionManager.instance.CargoDamage();
            Debug.Log("Cargo Damage");
        }
    }






}
