/*
 * Renames each child to its 1-based position and draws gizmo lines in pathColor joining each child
 * to the next; Start records the first child.
 */
using UnityEngine;

public class SortTargets : MonoBehaviour {

	public Color pathColor = new Color(1, 0.5F, 0);
	Transform firstNode;
	int x;

	// Use this for initialization
	void Start () 
	{
		foreach (Transform go in transform)
		{
			if (x == 0)
			{
				firstNode = go;
				x++;
			}
		}
	}

	
	void OnDrawGizmos () {
		int i = 1;

		Gizmos.color = pathColor;
		foreach (Transform go in transform)
		{
			if (go.name != i.ToString())
			{
				go.name = i.ToString();
			}
			i++;
			
			// i is already advanced, so this finds the next child by its number name.
			Transform nextObj = transform.FindChild(i.ToString());
			Transform backObj = transform.FindChild((i-2).ToString());
			
			if (nextObj)
			{
				Gizmos.DrawLine (go.position, nextObj.position);
			}
		}
	}
}
