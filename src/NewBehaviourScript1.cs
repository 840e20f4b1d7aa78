/*
 * Empty component: none of its methods contain any code.
 */
using UnityEngine;

public class NewBehaviourScript1 : MonoBehaviour
{

	public void  Start (){
		
	}
	
	public void  Update (){
		
	}
	
	public void  Main (){
		
	}
}
