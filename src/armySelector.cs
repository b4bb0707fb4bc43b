using UnityEngine;

//attached to player (1 or 2)
public class armySelector : MonoBehaviour
{
    /// <summary>
    /// Comes from the SelectionArmyHolder on this same object, so that component must be present
    /// before Start runs.
    /// </summary>
    private SelectionArmyHolder selected_table;
    private RaycastHit hit; //one time use raycast of location of mouse in screen (+ mouse lock)
    private bool dragSelect;
    private MeshCollider selectionBox;
    private Mesh selectionMesh;
    private Vector3 p1;
    private Vector3 p2;
    private Vector2[] corners;
    private Vector3[] verts;
    void Start()
    {
        selected_table = this.GetComponent<SelectionArmyHolder>(); //get reference to selected table
        dragSelect = false;
        
    }
    // Update is called once per frame
    void Update()
    {
        //change p1 and dragSelect
        if (Input.GetMouseButtonDown(0))
        {
            p1 = Input.mousePosition;                       //get the screen space position of the mouse when first pressed
            
        }
        //change dragSelect
        if (Input.GetMouseButton(0)){
            //drag box only if mouse drag length is above some threshold
            if ((p1 - Input.mousePosition).magnitude > 40){
                dragSelect = true;
            }
        }
        if (Input.GetMouseButtonUp(0)){
            if(!dragSelect){//handles single clicks aka exact point
                // Casts from p1, the press point, not the release point, so a short click selects
                // whatever was under the cursor when the button went down.
                if(Physics.Raycast (Camera.main.ScreenPointToRay(p1), out hit, (50000f))){ //if single click residue (raycast leads to something in world)
                    
                    // With LeftShift held, the click adds to the current group; addSelected skips
                    // objects that are already selected, so it never toggles one off.
                    if (Input.GetKey(KeyCode.LeftShift)){ //if LeftShift clicking (adding to the group, or deselecting)
                        //check if we are clicking on a selected object (selecting and deselecting)
                        selected_table.addSelected(hit.transform.gameObject);
                    }
                    else{
                        selected_table.deselectAll();   //if not LeftShift selecting a object => clear all selected to avoid weird toggles
                        selected_table.addSelected(hit.transform.gameObject);
                    }
                    
                }else if(!Input.GetKey(KeyCode.LeftShift)){   //if we are selecting, but not select any unit and not holding LeftShift => clear the whole group
                            selected_table.deselectAll();
                }
            }else{  // handle drag selecting corners
                // Corners whose ray misses layer 8 keep the zero vector, which would stretch the
                // box toward the world origin.
                verts = new Vector3[4];
                int i = 0;
                p2 = Input.mousePosition;           //p2 = location of screen at the moment of mouse first release (ending point) 
                corners = getBoundingBox(p1,p2);    //create a bounding box based off of p1 to p2
                foreach (Vector2 corner in corners){//for every corner in the bounding box we calculated
                    // Only layer 8 is hit, so the box corners always land on that layer's surface
                    // and not on units.
                    if(Physics.Raycast (Camera.main.ScreenPointToRay(corner), out hit, (500000f), 1<<8)){ //if raycast returns something, only hitting objects on layer 8
                        verts[i] = hit.point; //create a new vertice with calculated point raycast
                        Debug.DrawLine(Camera.main.ScreenToWorldPoint(corner),hit.point, Color.red,1f);
                    }
                    i++;
                }
                // setting up the mesh
                selectionMesh = generateSelectionMesh(verts);
                // A temporary trigger collider is added for selection, so units inside it report
                // through OnTriggerEnter and get selected.
                selectionBox = gameObject.AddComponent<MeshCollider>(); //gameobject needs to be a mesh collider
				selectionBox.sharedMesh = selectionMesh; //load the mesh into the shared mesh PROPERTY, NOT FIELD
                // A trigger MeshCollider must be convex for Unity to use it.
                selectionBox.convex = true;
                selectionBox.isTrigger = true;
                // The group is cleared before the next physics step, so the trigger's additions
                // land on an empty table.
                if(!Input.GetKey(KeyCode.LeftShift)){   //if we are selecting, but not holding LeftShift => clear the whole group
                    selected_table.deselectAll();
                }
                
                // After 0.02 seconds the collider and its mesh are removed, which lasts long enough
                // for about one physics step to fire its triggers.
                Destroy(selectionBox, 0.02f);
                Destroy(selectionMesh, 0.02f);
            }
                
            // Reset on every release, so the next press starts as a click until the mouse moves
            // past the threshold.
            dragSelect = false; //update when left click no longer held
        }
        
    }
    /// <summary>
    /// Draws the translucent drag rectangle only while dragging; Utils converts the two mouse
    /// points into a GUI rect.
    /// </summary>
    void OnGUI(){
        
		if (dragSelect)
		{
			var currentRect = Utils.GetScreenRect(p1, Input.mousePosition);
			Utils.DrawScreenRect(currentRect, new Color(0.8f, 0.8f, 0.95f, 0.25f));
			Utils.DrawScreenRectBorder(currentRect, 2, new Color(0.8f, 0.8f, 0.95f));
		}
	}
    
    /// <summary>
    /// Returns the four corners in the order bottom-left, bottom-right, top-left, top-right in
    /// screen space, which generateSelectionMesh depends on. For example, p1 (100,50) and p2
    /// (20,200) give (20,200), (100,200), (20,50), (100,50).
    /// </summary>
    Vector2[] getBoundingBox(Vector2 p1, Vector2 p2){	// of squre created by the two corners of mouse positions
		// Creating all 4 corners of a square
		Vector2 topLeft = Vector3.Min(p1, p2);
		Vector2 bottomRight = Vector3.Max(p1, p2);

		// returning an array
		return new Vector2[]{
			new Vector2(topLeft.x, bottomRight.y),  // is left x,top y dim
			new Vector2(bottomRight.x, bottomRight.y), // y is right x, top y dim
			new Vector2(topLeft.x, topLeft.y), // bottom left
			new Vector2(bottomRight.x, topLeft.y) // is right x, bottom y dim
		};
	}

    /// <summary>
    /// Builds a closed prism with 8 vertices, made from the four ground corners and the same
    /// corners raised by 100 units, with 12 triangles covering all six faces.
    /// </summary>
    Mesh generateSelectionMesh(Vector3[] corners){
        Vector3[] vecs = new Vector3[8];    //four corners and their equivalent of ^
        int[] triangles = {0,1,2,2,1,3, //traingle are to be read in ---> (clockwise)
                           4,6,0, 0,6,2, //ex:  1,2,2 is from vecs Sent to get assembled by gpu into a triangle
                           6,7,2, 2,7,3, //ex:  4,6,0 is now to column but more bottom two rows consec x,y
                           7,5,3, 3,5,1, // ^^so the previous three bottom bar of fours help make one full pillar
                           5,0,1, 1,4,0, // up and across (tri)face to form a cube (or prism depending on how you look)
                           4,5,6, 6,5,7};
        //note: read the top as the bottom half (0->3) of the prism are bottom face and top half (4->7) is the top:
            //facing the top: 0 = LB, 1 = RB, 2 = TL, 3=TR, 4 = BL(0+2^), 5 = BR(1+2^), 6=+2^, 7 = +2^
        for (int i = 0; i < 4; i++){// bottom half of box or the next two rows
            vecs[i] = corners[i];
        }
        for(int i = 4; i < 8; i++){ // top half
            // With a height of 100, only units whose colliders sit within 100 units above the
            // ground points can touch the box.
            vecs[i] = corners[i-4] + Vector3.up*100; //height is set in what you multiply by up
        }
        return new Mesh(){vertices = vecs, triangles = triangles};
    
    }

	/// <summary>
	/// Triggered by the temporary selection collider; anything it touches is passed on, and
	/// addSelected ignores objects that have no ProjectorObject.
	/// </summary>
	void OnTriggerEnter(Collider other){
        selected_table.addSelected(other.gameObject);
    }
	
    
}
