/*
 * Destroys any object entering this trigger whose name is exactly "enemy" or "EnemyDead".
 */
using UnityEngine;

[System.Serializable]
public class deleteEnemies : MonoBehaviour {

public virtual void OnTriggerEnter(Collider other){
	if (other.gameObject.name == "enemy" || other.gameObject.name == "EnemyDead")
	Destroy(other.gameObject);
	
	}

public virtual void Main () {

	}
}
