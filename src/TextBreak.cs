using UnityEngine;
using System.Collections;

/// <summary>
/// Each character of the mesh text becomes its own clone with a collider, and a rigidbody unless
/// outline; the source object is destroyed once all clones exist.
/// </summary>
[System.Serializable]
public class TextBreak : MonoBehaviour
{
	//get Text Mesh	
	private TextMesh myText;

	public float totalDist;//we will move the home x by the length of the last letter
	public float home;
	public int count;
	public bool extra;

	public float fudgeX;//for cursive "d" option in letter
	public float fudgeY = 0.2f;

	public GameObject FXserver;

	private ArrayList letters = new ArrayList();

	private TextMesh newText;

	public bool outline;

	//create a new object for each letter
	public void Start () 
	{
		//get Mesh Text
		myText = transform.GetComponent (typeof(TextMesh)) as TextMesh;
	
		//look at my text mesh in the inspector
		//now we have to create as many letters as their are in the letters 
		//string that we need to create.  Keep in mind that letter is an object
		for (int i = 0; i < myText.text.Length; i++) 
		{

			// These three start null every pass so one letter's references never leak into the
			// next.
			Transform letter = null;
			TextMesh letterText = null;	
			TextBreak TB = null;
			
			//now go make the game object Text out of this list of text they have in the editor
			//Instantiate them at the same position and rotation as my one text box child in heirarchy
			letter = Instantiate (transform, transform.position, transform.rotation) as Transform;
			// Only solid letters get an FXserver copy, parented so it follows the letter.
			if(!outline && FXserver!=null)
			{
				GameObject spark=Instantiate(FXserver, letter.position, Quaternion.identity) as GameObject;
				spark.transform.parent=letter;
			}


			//now all these children of the textParent have the same script TextBreak on them and are identical to textParent
			//lets take one of these letter object and now set the text property of that text mesh componint to be the one 
			//character found in its respective slot in the string.
			
			//set each letter object's letter text mesh component's text property to be the next letter in the string.
			
			letterText = letter.GetComponent (typeof(TextMesh)) as TextMesh;
			
			// Appending an empty string turns the char into a one-letter string.
			letterText.text = myText.text[i] + "";

			TB =  letter.GetComponent (typeof(TextBreak)) as TextBreak;
			// Clones carry this script too; disabling it keeps their Start from splitting each
			// letter again.
			TB.enabled = false;

			//add each new letter to the arraylist			
			letters.Add (letter);

			//add a collider to each letter
			letter.gameObject.AddComponent(typeof(BoxCollider));

			// Outline letters stay triggers so they can stick to a "special" object rather than
			// collide.
			if(outline==true)letter.collider.isTrigger=true;

			//add a rigidbody to each solid letter
			if(!outline)
			{
				letter.gameObject.AddComponent(typeof(Rigidbody));
				// Only Y rotation stays free, so a letter can spin about the vertical but not tip
				// over.
				letter.gameObject.rigidbody.constraints=RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			}


			//get BC
			BoxCollider BC = null;

			BC = letter.GetComponent (typeof(BoxCollider)) as BoxCollider;

			//change BC's z to be small
			//THIS IS A big problem if the z size is less than 1
			float zSize=1;
			BC.size=new Vector3(BC.size.x, BC.size.y, zSize);//if this is < 1 you fucked up
			
			// The first pass records the start x; later letters are placed relative to it.
			if(count==0)home=transform.position.x;
			
			// A zero-width collider marks a blank such as a space: it is destroyed but still
			// advances the line by 2 * fudgeX.
			if(BC.size.x==0)
			{
				totalDist+=2*fudgeX;
				Destroy(letter.gameObject);
			}

			count ++;

			// Width is added before shrinking, so spacing uses the full width; with widths 1 and
			// 0.5 the second letter sits at home + 1.5.
			totalDist+=BC.size.x;
		
			//move letter box to new position offest by the size of the collider and the count

			float thisX=home+totalDist;//whether or not is was scaled
			// The source is moved, not the clone, so the next Instantiate spawns at the advanced
			// x.
			Vector3 p=transform.position;
			p.x=thisX;
			transform.position=p;
	
			//resize by some percent
			float percent=0.8f;
			// Both box axes shrink to 80 percent, so a box 1 wide ends 0.8 wide.
			float newX=BC.size.x*percent;
			Vector3 s=BC.size;
			s.x=newX;
			BC.size=s;

			float newY=BC.size.y*percent;
			Vector3 q=BC.size;
			q.y=newY;
			BC.size=q;

			//offset for cursive
			float cursiveOffSetX=BC.center.x+fudgeX;
			Vector3 w=BC.center;
			w.x=cursiveOffSetX;
			BC.center=w;

			//offset for cursive
			float cursiveOffSetY=BC.center.y-fudgeY;
			Vector3 z=BC.center;
			z.y=cursiveOffSetY;
			BC.center=z;


		}
	//now we are done destroy the whole thing
	Destroy (gameObject);
	}
	
	/// <summary>
	/// An outline letter touching a "special" object attaches to it and stops reacting to triggers.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{

		if(outline==true && other.gameObject.tag=="special")
		{
		transform.parent=other.transform;
		Destroy(this.collider);
		GetComponent<TextBreak>().enabled=false;
		}
	}
}
