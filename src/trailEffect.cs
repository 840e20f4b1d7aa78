/*
 * Declares empty Start, Update and Main methods, none of which does anything.
 */
using UnityEngine;

public class  trailEffect : MonoBehaviour {
	public virtual void  Start (){
	}

	public virtual void  Update (){
	}

	public virtual void  Main (){
	}
}
