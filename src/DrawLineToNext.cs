/*
 * In edit mode, finds the sibling whose name ends in this object's number plus one. When show is
 * set, it tints that sibling with this object's color and draws a debug line to it. It also passes
 * show down the chain to the sibling.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawLineToNext : MonoBehaviour {
	public bool show = false;
	private Color color = Color.cyan;
	
	public void OnDrawGizmos() {
		if(!Application.isPlaying){
			color = GetComponent<Renderer>().sharedMaterial.color;
			// A name like "Waypoint_4" splits into "Waypoint" and "4", so the sibling sought is
			// "Waypoint_5".
			var underscoreIndex = name.LastIndexOf("_");
			var before = name.Substring(0,underscoreIndex);
			var after = name.Substring(underscoreIndex+1);
			int afterNameInt = 0;
			if (int.TryParse(after, out afterNameInt)){
				afterNameInt++;
				string nextObjName = before+"_"+afterNameInt;

				Transform nextObj = transform.parent.FindChild(nextObjName);
				if(nextObj != null){
					if(show){
						nextObj.GetComponent<Renderer>().sharedMaterial.color = GetComponent<Renderer>().sharedMaterial.color;
						Debug.DrawLine(transform.position, nextObj.position,color);
					}
					DrawLineToNext nextDrawLine = nextObj.GetComponent<DrawLineToNext>();
					if(nextDrawLine!=null){
						nextDrawLine.show = show;
					}
				}
			}
		}
	}
}
