/*
 * Lets the player build a structure from wood or metal blocks hinged between snap points, saves
 * it, reloads the scene in play mode and scores the result. In build mode, FixedUpdate raycasts
 * from the mouse. The first "baze" point spawns a block, and a second point within 2.5 units
 * rotates, scales and hinges it, then records it in blocks and itemList. Update handles the
 * buttons, the money display and the end of a run; pressing play sets saving, which writes blocks
 * to PlayerPrefs through BlocksSave before a reload. Start then rebuilds the saved blocks with
 * BlocksGenerate, which shares jointObjes and jointXYZ so blocks meeting at one point hinge to the
 * same body.
 */
using UnityEngine;
using UnityEngine.UI;
using StartApp;
using System;


public class playerScript : MonoBehaviour {
	public Camera camera;
	/// <summary>
	/// Last transform hit by the mouse raycast. It keeps its value on steps where the ray hits
	/// nothing, and Update clears passed only when it is null or not tagged "baze".
	/// </summary>
	public Transform objectHit;
	/// <summary>
	/// Block being placed; it is set when the first point is hit and is not cleared after
	/// completion, so created, not this field, tells whether a placement is in progress.
	/// </summary>
	public GameObject tBlock;
	public GameObject pBlock;
	public GameObject wood;
	public GameObject metal;
	/// <summary>
	/// Block image chosen for removal. It is read together with destroing by the item 0 branch of
	/// FixedUpdate, and neither field is assigned anywhere in this class.
	/// </summary>
	public GameObject destroyed;

	//button click
	public GameObject bPlay;
	public GameObject bReset;
	public GameObject bItem0;
	public GameObject bItem1;
	public GameObject bItem2;
	//menu
	public GameObject playMenu;
	public GameObject tPlayMenu;

	//UI gameobjects
	public GameObject moneyText;

	/// <summary>
	/// Absolute x and y distances in world units between the hit point and tBlock during placement;
	/// rdX and rdY hold the same distances times 1000 for the angle formula.
	/// </summary>
	public float deltaX;
	public float deltaY;
	public float rdX;
	public float rdY;

	//joint
	public float jointMaxForse;
	/// <summary>
	/// jointMaxForse and jointMaxTorque are the break force and torque given to wood hinges (item
	/// 1); metal hinges (item 2) get twice both.
	/// </summary>
	public float jointMaxTorque;
	public float jointFrequency;
	public float jointRatio;
	/// <summary>
	/// Band used by the first four angle tests, each of which asks whether a coordinate lies
	/// strictly between value+limit and value−limit; that range is non-empty only when limit is
	/// negative.
	/// </summary>
	public float limit;

	//player parametrs
	public float minPosition;
	public float minQuake;

	/// <summary>
	/// Selected tool: 0 removes blocks, 1 places wood, 2 places metal; set by the item buttons in
	/// Update.
	/// </summary>
	public int item;
	/// <summary>
	/// Total price of placed blocks, where lower is better. Update compares it against IIIstar,
	/// then IIstar, then star, so the first threshold the cost fits under decides both text color
	/// and star count.
	/// </summary>
	public int money;
	public int star; 
	public int IIstar; 
	public int IIIstar;
	public int woodPrice;
	public int metalPrice;

	public int level;
	/// <summary>
	/// When this equals 207, FixedUpdate deletes every PlayerPrefs key on each step whose raycast
	/// hits something.
	/// </summary>
	public int chitCodes;
	/// <summary>
	/// Number of play-mode loads between ads, compared with the "deads" counter in Start.
	/// </summary>
	public int fDeads;

	/// <summary>
	/// created means a block is spawned and waiting for its second point; passed means one was just
	/// finished and blocks a new spawn until the pointer leaves "baze" points.
	/// </summary>
	public bool created;
	public bool passed;
	public bool isPlaying;
	/// <summary>
	/// Set by the play button; the following Update saves blocks and reloads the scene.
	/// </summary>
	public bool saving;
	public bool destroing;
	public bool generating;
	public bool play;
	public bool dead;
	public bool win;

	/// <summary>
	/// Shared hinge bodies of the rebuilt structure and their snapped positions. BlocksGenerate
	/// looks up each block's ends here, so blocks meeting at one point connect to the same body.
	/// </summary>
	public GameObject[] jointObjes = new GameObject[200];
	public Vector3[] jointXYZ = new Vector3[200];
	/// <summary>
	/// One row per placed block: column 0 is the block root, column 1 the body its far end is
	/// hinged to, and column 2 its image, which BlocksDelete matches on. itemList holds the
	/// material for the same row.
	/// </summary>
	public GameObject[,] blocks = new GameObject[100,3];
	/// <summary>
	/// Only fall[0] is read; Update ends the run when it drops below minPosition.
	/// </summary>
	public GameObject[] fall = new GameObject[5]; 
	public int[] itemList = new int[100];
	/// <summary>
	/// First and second hinges of the block being placed, both added to its image: the first ties
	/// the start point, the second the end point.
	/// </summary>
	public HingeJoint2D thisJoint;
	public HingeJoint2D secJoint;
	

	void Start ()
	{
		// "play" equal to 1 means the scene was reloaded by the play button. In that case the play
		// button loses its detector and "startLevel" is removed; otherwise the level index is
		// handed to the star viewer.
		if (PlayerPrefs.GetInt ("play") == 1)
		{
			isPlaying = true;
			Destroy (bPlay.GetComponent<buttonDetect>());
			Destroy (GameObject.Find("startLevel"));
		} 
		else 
		{
			GameObject.Find ("starViever").GetComponent<starViever> ().level = Application.loadedLevel;
		}

		// Saved blocks are rebuilt only when the previous scene was this same level, and money
		// starts at their cost. Coming from another level, the saved keys are deleted instead.
		// After a build-mode reset the keys are already gone, so BlocksGenerate finds nothing.
		if (PlayerPrefs.GetInt ("lastLevel") == Application.loadedLevel)
		{
			money = BlocksGenerate (blocks, wood, metal, jointMaxForse, jointMaxTorque, limit, itemList, item, woodPrice, metalPrice, jointXYZ, jointObjes);
		}
		else
		{
			BlocksRemoving ();
		}

		//---------startAppAds------------
		if (isPlaying)
		{
			// In play mode the "deads" counter grows by one per load until it reaches fDeads; then
			// an ad is shown through StartAppWrapper and the counter returns to 0. Example: with
			// fDeads 3 and the counter at 0, the ad appears on the fourth play-mode load.
			if (PlayerPrefs.GetInt ("deads") >= fDeads) {
				StartAppWrapper.init ();
				StartAppWrapper.loadAd ();
				StartAppWrapper.showAd ();
				StartAppWrapper.loadAd ();
				PlayerPrefs.SetInt ("deads", 0);
			} else {
				PlayerPrefs.SetInt ("deads", PlayerPrefs.GetInt ("deads") + 1);
			}
		}
		//--------------------------------

		PlayerPrefs.SetInt ("lastLevel", Application.loadedLevel);
		// Storing lastLevel makes the next load of this scene take the rebuild path; Save flushes
		// it together with the "deads" counter.
		PlayerPrefs.Save ();
	}
	

	/// <summary>
	/// Placement and removal run from a 3D Physics.Raycast at the mouse position, so only 3D
	/// colliders are hit; a step where the ray hits nothing does nothing.
	/// </summary>
	void FixedUpdate ()
	{
		RaycastHit hit;
		Ray ray = camera.ScreenPointToRay (Input.mousePosition);


		if (Physics.Raycast (ray, out hit))
		{
			objectHit = hit.transform;


			if (objectHit.gameObject.tag == "baze" & isPlaying == false & passed == false & item != 0)
			{

				if (created == false)
				{
					// First point: the selected prefab is spawned on the hit point's x and y with
					// z 0.
					tBlock = Instantiate(pBlock);
					tBlock.transform.position = new Vector3(objectHit.transform.position.x,objectHit.transform.position.y,0f);
					created = true;
					
					// If the point's parent has a Rigidbody2D, the new image is hinged to that
					// body and the prefab's own "joint" is destroyed. Otherwise it is hinged to
					// its own "joint" body, which then records the image through
					// ObjectHitConstructor.
					if (objectHit.parent.GetComponent<Rigidbody2D>())
					{
						thisJoint = tBlock.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
						tBlock.transform.Find("image").gameObject.GetComponent<blockScript>().thisJoint = thisJoint;
						thisJoint.connectedBody = objectHit.GetComponentInParent<Rigidbody2D>();
						
						if (objectHit.parent.gameObject.GetComponent<blockPointScript>())
						{
							ObjectHitConstructor(objectHit.parent.gameObject, tBlock.transform.Find("image").gameObject);
						}
						if (item == 1)
						{
							thisJoint.breakForce = jointMaxForse;
							thisJoint.breakTorque = jointMaxTorque;
						}
						else if(item == 2)
						{
							thisJoint.breakForce = jointMaxForse*2;
							thisJoint.breakTorque = jointMaxTorque*2;
						}
						
						
						thisJoint.autoConfigureConnectedAnchor = false;
						Destroy(tBlock.transform.Find("joint").gameObject);
					}
					else
					{
						thisJoint = tBlock.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
						tBlock.transform.Find("image").gameObject.GetComponent<blockScript>().thisJoint = thisJoint;
						thisJoint.connectedBody = tBlock.transform.Find("joint").gameObject.GetComponent<Rigidbody2D>();
						if (item == 1)
						{
							thisJoint.breakForce = jointMaxForse;
							thisJoint.breakTorque = jointMaxTorque;
						}
						else if(item == 2)
						{
							thisJoint.breakForce = jointMaxForse*2;
							thisJoint.breakTorque = jointMaxTorque*2;
						}


						ObjectHitConstructor(tBlock.transform.Find("joint").gameObject, tBlock.transform.Find("image").gameObject );
						
						thisJoint.autoConfigureConnectedAnchor = false;
					}
				
				}
				else
				{

					// Second point: only a point at a different position continues, so hovering
					// over the start point keeps the block waiting.
					if (tBlock.transform.position.x != objectHit.transform.position.x | tBlock.transform.position.y != objectHit.transform.position.y)
					{

						
						// The sign of each offset is dropped here; the angle branches test the
						// direction again from the raw positions.
						if (objectHit.transform.position.x - tBlock.transform.position.x > 0)
						{
							deltaX = objectHit.transform.position.x - tBlock.transform.position.x;
							rdX = objectHit.transform.position.x * 1000 - tBlock.transform.position.x * 1000;
						}
						else
						{
							deltaX = -(objectHit.transform.position.x - tBlock.transform.position.x);
							rdX = -(objectHit.transform.position.x * 1000 - tBlock.transform.position.x * 1000);
						}
					
						if (objectHit.transform.position.y - tBlock.transform.position.y > 0)
						{
							deltaY = objectHit.transform.position.y - tBlock.transform.position.y;
							rdY = objectHit.transform.position.y * 1000 - tBlock.transform.position.y * 1000;
						}
						else
						{
							deltaY = -(objectHit.transform.position.y - tBlock.transform.position.y);
							rdY = -(objectHit.transform.position.y * 1000 - tBlock.transform.position.y * 1000);
						}
					
						// A span over 2.5 units is ignored and the block keeps waiting for a
						// closer point. Example: offsets of 2 and 1.5 give exactly 2.5 and are
						// accepted.
						if (System.Math.Sqrt(deltaX*deltaX + deltaY*deltaY) <= 2.5)
						{

							if (objectHit.transform.position.x > tBlock.transform.position.x & objectHit.transform.position.y + limit < tBlock.transform.position.y & objectHit.transform.position.y - limit > tBlock.transform.position.y)
							{
								tBlock.transform.eulerAngles = new Vector3(0, 0, 0);
							}
							else if (objectHit.transform.position.x + limit < tBlock.transform.position.x & objectHit.transform.position.x - limit > tBlock.transform.position.x & objectHit.transform.position.y > tBlock.transform.position.y)
							{
								tBlock.transform.eulerAngles = new Vector3(0, 0, 90);
							}
							else if (objectHit.transform.position.x < tBlock.transform.position.x & objectHit.transform.position.y + limit < tBlock.transform.position.y & objectHit.transform.position.y - limit > tBlock.transform.position.y)
							{
								tBlock.transform.eulerAngles = new Vector3(0, 0, 180);
							}
							else if (objectHit.transform.position.x + limit < tBlock.transform.position.x & objectHit.transform.position.x - limit > tBlock.transform.position.x & objectHit.transform.position.y < tBlock.transform.position.y)
							{
								tBlock.transform.eulerAngles = new Vector3(0, 0, 270);
							}
							else if (objectHit.transform.position.x >= tBlock.transform.position.x & objectHit.transform.position.y >= tBlock.transform.position.y)
							{
								// The expression equals a = 90·rdY/(rdX+rdY) whenever rdX is
								// non-zero, and the angle is a + (a − 45)/7. Example: rdX 2000 and
								// rdY 1000 give a = 30 and an angle of about 27.86; equal offsets
								// give exactly 45.
								tBlock.transform.eulerAngles = new Vector3(0, 0, (90/(rdX+rdY)*(rdY/rdX)*rdX-45) /7 + 90/(rdX+rdY)*(rdY/rdX)*rdX);
							}
							else if (objectHit.transform.position.x < tBlock.transform.position.x & objectHit.transform.position.y >= tBlock.transform.position.y)
							{
								// Up-left quadrant mirrors the formula around 180, so equal
								// offsets give 135.
								tBlock.transform.eulerAngles = new Vector3(0, 0, 180 - ((90/(rdX+rdY)*(rdY/rdX)*rdX-45) /7 + 90/(rdX+rdY)*(rdY/rdX)*rdX));
							}
							else if (objectHit.transform.position.x < tBlock.transform.position.x & objectHit.transform.position.y < tBlock.transform.position.y)
							{
								// Down-left quadrant adds the formula to 180, so equal offsets
								// give 225.
								tBlock.transform.eulerAngles = new Vector3(0, 0, 180 + ((90/(rdX+rdY)*(rdY/rdX)*rdX-45) /7 + 90/(rdX+rdY)*(rdY/rdX)*rdX));
							}
							else if (objectHit.transform.position.x >= tBlock.transform.position.x & objectHit.transform.position.y < tBlock.transform.position.y)
							{
								// Down-right quadrant negates the formula, so equal offsets give
								// −45, which eulerAngles reads back as 315.
								tBlock.transform.eulerAngles = new Vector3(0, 0,-((90/(rdX+rdY)*(rdY/rdX)*rdX-45) /7 + 90/(rdX+rdY)*(rdY/rdX)*rdX));
							}
							
							

							
							// The x scale is the length cut to whole units (integer division) times
							// 1.3, and the local x is half the length to 5 decimal places. Example:
							// a length of 2 gives an x scale of 2.6 and a local x of 1.
							tBlock.transform.Find("image").localScale = (new Vector3((Convert.ToInt32(System.Math.Sqrt(deltaX*deltaX + deltaY*deltaY)*100000))/100000*1.3f, 0.15F, 1));
							tBlock.transform.Find("image").localPosition = (new Vector3((Convert.ToInt32(System.Math.Sqrt(deltaX*deltaX + deltaY*deltaY)*100000))/200000f, 0, 0));

							// The far-end body "jointF" is moved onto the second point and "joint"
							// back to the block origin before the second hinge is added.
							if(tBlock.transform.Find("jointF"))
							{
								tBlock.transform.Find("jointF").position = new Vector3(objectHit.transform.position.x, objectHit.transform.position.y, 0f);
							}

							if(tBlock.transform.Find("joint"))
							{
								tBlock.transform.Find("joint").localPosition = new Vector3(0f,0f,0f);
							}

							//generating codes
							if (objectHit.parent.GetComponent<Rigidbody2D>())
							{
								secJoint = tBlock.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
						 		tBlock.transform.Find("image").gameObject.GetComponent<blockScript>().secJoint = secJoint;
								secJoint.connectedBody = objectHit.GetComponentInParent<Rigidbody2D>();
								if (item == 1)
								{
									secJoint.breakForce = jointMaxForse;
									secJoint.breakTorque = jointMaxTorque;
								}
								else if(item == 2)
								{
									secJoint.breakForce = jointMaxForse*2;
									secJoint.breakTorque = jointMaxTorque*2;
								}
								
								if (objectHit.parent.gameObject.GetComponent<blockPointScript>())
								{
									ObjectHitConstructor(objectHit.parent.gameObject, tBlock.transform.Find("image").gameObject);
								}
								secJoint.autoConfigureConnectedAnchor = false;
								Destroy(tBlock.transform.Find("jointF").gameObject);
								BlocksEnter(blocks, tBlock, objectHit.gameObject , itemList, item);
								Debug.Log("end");
							}
							else
							{
								secJoint = tBlock.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
								tBlock.transform.Find("image").gameObject.GetComponent<blockScript>().secJoint = secJoint;
								secJoint.connectedBody = tBlock.transform.Find("jointF").gameObject.GetComponent<Rigidbody2D>();
								if (item == 1)
								{
									secJoint.breakForce = jointMaxForse;
									secJoint.breakTorque = jointMaxTorque;
								}
								else if(item == 2)
								{
									secJoint.breakForce = jointMaxForse*2;
									secJoint.breakTorque = jointMaxTorque*2;
								}
								ObjectHitConstructor(tBlock.transform.Find("jointF").gameObject, tBlock.transform.Find("image").gameObject );
								secJoint.autoConfigureConnectedAnchor = false;
								BlocksEnter(blocks, tBlock, tBlock.transform.Find("jointF").gameObject , itemList, item);
								Debug.Log("end1");
							}

							//joint fixing function
							{
								// Anchors are in the image's local space. Axis-aligned blocks use
								// ±0.386; diagonals whose image x scale is strictly between 1.2
								// and 1.4 use ±0.55; other diagonals use ±0.43. Example: a
								// 45-degree span of about 1.41 is cut to 1 unit, giving scale 1.3
								// and anchors ±0.55.
								if (tBlock.transform.eulerAngles.z % 90 == 0 | tBlock.transform.eulerAngles.z == 0)
								{
									thisJoint.anchor = new Vector3(-0.386f, 0, 0);
									secJoint.anchor = new Vector3(0.386f, 0, 0);
								}
								else if (thisJoint.gameObject.transform.localScale.x > 1.2 & thisJoint.gameObject.transform.localScale.x < 1.4)
								{
									thisJoint.anchor = new Vector3(-0.55f, 0, 0);
									secJoint.anchor = new Vector3(0.55f, 0, 0);
								}
								else
								{
									thisJoint.anchor = new Vector3(-0.43f, 0, 0);
									secJoint.anchor = new Vector3(0.43f, 0, 0);
								}
								
							}

							// Connected anchors sit at the origin of each connected body.
							thisJoint.connectedAnchor = new Vector3(0f,0f,0f);
							secJoint.connectedAnchor = new Vector3(0f,0f,0f);
						
						
							// Unparenting the image and the remaining end bodies leaves tBlock's
							// root at the start point. blocks column 0 still refers to that root,
							// whose position BlocksSave stores as the block start.
							tBlock.transform.Find("image").SetParent(null);
							if (tBlock.transform.Find("joint"))
							{
							tBlock.transform.Find("joint").SetParent(null);
							}
							if (tBlock.transform.Find("jointF"))
							{
							tBlock.transform.Find("jointF").SetParent(null);
							}
							// created false allows the next spawn, while passed true holds it back
							// until the pointer leaves a "baze" point; the block's price is then
							// added to money.
							created = false;
							passed = true;
							
							if (item == 1)
							{
								money += woodPrice;
							}
							if (item == 2)
							{
								money += metalPrice;
							}


						}
						
					}
					
				}
				
				
				
			}
			else if (item == 0 && destroing)
			{
				

				// Blocks flagged undead are kept and not refunded; others are taken out of blocks,
				// destroyed and their price subtracted. destroing is cleared either way, so one
				// flag removes at most one block.
				if (destroyed.GetComponent<blockScript>().undead == false)
				{
					BlocksDelete(blocks, destroyed, itemList);
					if(destroyed.GetComponent<blockScript>().item == 1)
					{
						money -= woodPrice;
					}
					if(destroyed.GetComponent<blockScript>().item == 2)
					{
						money -= metalPrice;
					}
				}
				
				destroing = false;
			}

			if (chitCodes == 207)
			{
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
				Debug.Log("dddddd");
			}

		}
		
	}

	void Update()
	{
		// The money text is refreshed every frame. Its color follows the same threshold order as
		// the stars: green, then white, then yellow, otherwise red.
		moneyText.GetComponent<Text>().text = ("$ "+ Convert.ToString(money));
		if (money <= IIIstar)
		{
			moneyText.GetComponent<Text>().color = Color.green;
		}
		else if (money <= IIstar)
		{
			moneyText.GetComponent<Text>().color = Color.white;
		}
		else if (money <= star)
		{
			moneyText.GetComponent<Text>().color = Color.yellow;
		}
		else
		{
			moneyText.GetComponent<Text>().color = Color.red;
		}
		


		// A run ends when fall[0] exists and is below minPosition, or when win is set; the
		// earthquake is stopped and the player menu removed.
		if (fall[0] != null) 
		{
			if (fall [0].transform.position.y < minPosition | win == true) 
			{
				Destroy (GameObject.Find("playerMenu"));
				GameObject.Find ("map").GetComponent<earthQuakeScript> ().quakeUp = 0;

				if (dead == false) 
				{

					// Stars are saved only when the quake exceeded minQuake or the level was won;
					// otherwise the scene just reloads. The key is the level index plus "star".
					// Example: with IIIstar 100, IIstar 150, star 200 and money 140, "4star" for
					// level 4 gets 2.
					if (GameObject.Find ("map").GetComponent<earthQuakeScript> ().QuakeLevel > minQuake | win == true) 
					{
						if (money <= IIIstar)
						{
							PlayerPrefs.SetInt(Convert.ToString(Application.loadedLevel)+"star", 3);
							PlayerPrefs.Save();
							Application.LoadLevel(Application.loadedLevel);
						}
						else if (money <= IIstar)
						{
							PlayerPrefs.SetInt(Convert.ToString(Application.loadedLevel)+"star", 2);
							PlayerPrefs.Save();
							Application.LoadLevel(Application.loadedLevel);
						}
						else if (money <= star)
						{
							PlayerPrefs.SetInt(Convert.ToString(Application.loadedLevel)+"star", 1);
							PlayerPrefs.Save();
							Application.LoadLevel(Application.loadedLevel);
						}
						else
						{
							PlayerPrefs.SetInt(Convert.ToString(Application.loadedLevel)+"star", 0);
							PlayerPrefs.Save();
							Application.LoadLevel(Application.loadedLevel);
						}



						Application.LoadLevel (Application.loadedLevel);
						PlayerPrefs.Save ();

						dead = true;
					} else 
					{
						Application.LoadLevel (Application.loadedLevel);
					}
				} 
				else 
				{
					Application.LoadLevel (Application.loadedLevel);
				}

			}
		}
			

		// passed is released once the last hit is not a "baze" point.
		if(objectHit == null || objectHit.gameObject.tag != "baze")
		{
			passed = false;
		}
		
		// pBlock is the prefab spawned by the next placement; item 0 leaves the previous choice in
		// place.
		if (item == 1) 
		{
			pBlock = wood;
		}
		else if (item == 2)
		{
			pBlock = metal;
		}


		
		// This check comes before the play-button check, so saving set by that button is handled
		// on the following Update.
		if (saving == true)
		{
			BlocksSave(blocks, itemList);
			Application.LoadLevel(Application.loadedLevel);
		}

		
		// In build mode the saved keys are deleted first, so the reload starts empty. In play mode
		// the keys stay, and because BlocksGenerate already reset "play" to 0, the reload rebuilds
		// the structure in build mode.
		if (bReset.GetComponent<buttonDetect>().thing == true)
		{
			if (isPlaying == false)
			{
		 		BlocksRemoving();
				Application.LoadLevel(Application.loadedLevel);
			}
			else 
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}



		// Play is accepted only in build mode and while "play" is 0; setting it to 1 makes Start
		// of the reloaded scene enter play mode.
		if (isPlaying == false && bPlay.GetComponent<buttonDetect>().thing == true && PlayerPrefs.GetInt("play") == 0 ) 
		{
			saving = true;
			PlayerPrefs.SetInt("play", 1);
			PlayerPrefs.Save();
		}


		// Each item flag is cleared after use, so a click applies once; if several are set in one
		// frame, the last one checked wins.
		if (bItem0.GetComponent<buttonDetect>().thing == true)
		{
			item = 0;
			bItem0.GetComponent<buttonDetect>().thing = false;
		}
		if (bItem1.GetComponent<buttonDetect>().thing == true)
		{
			item = 1;
			bItem1.GetComponent<buttonDetect>().thing = false;
		}
		if (bItem2.GetComponent<buttonDetect>().thing == true)
		{
			item = 2;
			bItem2.GetComponent<buttonDetect>().thing = false;
		}


		
	}

	/// <summary>
	/// Stores image in the first empty slot among the first 16 objects of point's blockPointScript;
	/// when all 16 are filled the image is not recorded. point must carry a blockPointScript.
	/// </summary>
	public static void ObjectHitConstructor(GameObject point, GameObject image)
	{
		for (int i = 0; i < 16; i++)
		{
			if (point.GetComponent<blockPointScript>().objects[i] == null)
			{
				point.GetComponent<blockPointScript>().objects[i] = image;
				break;
			}
		}
	}

	/// <summary>
	/// Fills the first row among rows 0–98 whose column 0 is empty; row 99 is never filled here,
	/// and when no row is free the block is not recorded. The image is found as the child "image",
	/// so both callers run this before unparenting it.
	/// </summary>
	public static void BlocksEnter (GameObject [,] blocks, GameObject block, GameObject end, int [] items, int item)
	{
		for (int i = 0; i < 99; i++)
		{
			if(blocks[i,0] == null)
			{
				blocks[i,0] = block;
				blocks[i,1] = end;
				blocks[i,2] = block.transform.Find("image").gameObject;
				items[i] = item;
				break;
			}
		}
	}
	
	/// <summary>
	/// Finds the row whose image is block, shifts each row i+1 into row i up to row 97 along with
	/// its item, clears row 99 and destroys the image. A block not in the list is neither removed
	/// nor destroyed.
	/// </summary>
	public static void BlocksDelete (GameObject [,] blocks, GameObject block, int [] items)
	{
		for (int i = 0; i < 100; i++)
		{
			if(blocks[i,2] == block)
			{
				for (; i < 98; i++)
				{
					blocks[i,0] = blocks[i+1,0];
					blocks[i,1] = blocks[i+1,1];
					blocks[i,2] = blocks[i+1,2];
					items[i] = items[i+1];
				}
				blocks[99,0]=null;
				blocks[99,1]=null;
				blocks[99,2]=null;
				items[99]=0;
				Destroy(block);
				break;
			}
		}
	}
	
	
	
	/// <summary>
	/// Writes each row as whole-number start and end coordinates plus its item, under keys such as
	/// "i5blockx". Convert.ToInt16 rounds to the nearest integer with ties to even, so 2.5 is saved
	/// as 2. Empty rows get item 0, which BlocksGenerate skips.
	/// </summary>
	public static void BlocksSave(GameObject [,] blocks, int [] items)
	{
		PlayerPrefs.SetInt("level", Application.loadedLevel);
		PlayerPrefs.SetInt("uploudedLevel", Application.loadedLevel);

		for (int i = 0; i < 100; i++)
		{
			if (blocks [i,0] != null)
			{
				PlayerPrefs.SetInt("i" + Convert.ToString(i) + "blockx",Convert.ToInt16(blocks[i,0].transform.position.x));
				PlayerPrefs.SetInt("i" + Convert.ToString(i) + "blocky",Convert.ToInt16(blocks[i,0].transform.position.y));
				PlayerPrefs.SetInt("i" + Convert.ToString(i) + "endx",Convert.ToInt16(blocks[i,1].transform.position.x));
				PlayerPrefs.SetInt("i" + Convert.ToString(i) + "endy",Convert.ToInt16(blocks[i,1].transform.position.y));
				PlayerPrefs.SetInt("i" + Convert.ToString(i) + "item",items[i]);
			}else
			{
				PlayerPrefs.SetInt("i" + Convert.ToString(i) + "item",0);
			}
			
		}
		
		PlayerPrefs.Save ();
		
	}
	

	
	/// <summary>
	/// Deletes all five keys of rows 0–99; GetInt then returns 0 for each item key, so every row
	/// reads as empty.
	/// </summary>
	public static void BlocksRemoving()
	{
		for (int i = 0; i != 100; i++) 
		{
			PlayerPrefs.DeleteKey ("i" + Convert.ToString (i) + "blockx");
			PlayerPrefs.DeleteKey ("i" + Convert.ToString (i) + "blocky");
			PlayerPrefs.DeleteKey ("i" + Convert.ToString (i) + "endx");
			PlayerPrefs.DeleteKey ("i" + Convert.ToString (i) + "endy");
			PlayerPrefs.DeleteKey ("i" + Convert.ToString (i) + "item");
		}
	}
	
	
	
	/// <summary>
	/// Rebuilds the saved blocks and returns their total price. First the existing jointObj entries
	/// are snapped into jointXYZ. Then each saved row with a nonzero item is spawned, hinged,
	/// rotated and scaled as in FixedUpdate, reusing a joint body already at the same point.
	/// </summary>
	public static int BlocksGenerate (GameObject [,] blocks, GameObject wood, GameObject metal, float jointMaxForse, float jointMaxTorque, float limit, int [] itemList, int item, int woodPrice, int metalPrice, Vector3[] jointXYZ, GameObject[] jointObj)
	{
		
		int money = 0;



		// Snapping stops at the first null entry, so only entries packed from index 0 are snapped.
		// Example: x 2.7 becomes 3 and x 2.3 becomes 2.
		for ( int i = 0 ; i < 100 ; i++ )
		{
			if (jointObj[i] != null)
			{
				if (jointObj[i].transform.position.x < Convert.ToInt16(jointObj[i].transform.position.x) + 0.5f)
				{
					jointXYZ[i].x = Convert.ToInt16(jointObj[i].transform.position.x);
				}
				else
				{
					jointXYZ[i].x = Convert.ToInt16(jointObj[i].transform.position.x) + 1;
				}
				
				
				if (jointObj[i].transform.position.y < Convert.ToInt16(jointObj[i].transform.position.y) + 0.5f)
				{
					jointXYZ[i].y = Convert.ToInt16(jointObj[i].transform.position.y);
				}
				else
				{
					jointXYZ[i].y = Convert.ToInt16(jointObj[i].transform.position.y) + 1;
				}
			}
			else
			{
				break;
			}
		}

		
		for (int i = 0; i < 100; i++)
		{

			// An item of 0, which is also what a missing key returns, marks an empty row.
			if (PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "item") != 0)
			{
				itemList[i] = PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "item");
				item =  PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "item");
				
				GameObject cblock = null;
				if (itemList[i] == 1)
				{
					money += woodPrice;
					cblock = wood;
				}
				else if (itemList[i] == 2)
				{
					money += metalPrice;
					cblock = metal;
				}

				Debug.Log("joint_________"+i);
				Debug.Log("block x-" + PlayerPrefs.GetInt("i" + Convert.ToString(i) + "blockx") + "y - " + PlayerPrefs.GetInt("i" + Convert.ToString(i) + "blocky") );
				Debug.Log("end x-" + PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") + "y - " + PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") );





				Transform jjoint = null;
				HingeJoint2D tjoint = null;
				HingeJoint2D sjoint = null;
				
				float deltaX = 0;
				float deltaY = 0;
				
				float rjdX =0;
				float rjdY =0;
				
				
				if (PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "item") == 1)
				{
					cblock = wood;
				}
				
				GameObject tbl = GameObject.Instantiate(cblock);
				tbl.transform.position = new Vector3(PlayerPrefs.GetInt("i" + Convert.ToString(i) + "blockx"),
				                                     PlayerPrefs.GetInt("i" + Convert.ToString(i) + "blocky"),
				                                     0f);



				// The start point is matched with Vector3 equality against the snapped positions,
				// so only a registered body at the same whole-number x and y with z 0 is found.
				int j = 0;
				bool anchorFound = false;
				while (j < 200)
				{
					if (tbl.transform.position == jointXYZ[j] & jointObj[j] != null)
					{
						anchorFound = true;
						Debug.Log("joint__lastTrue:"+i);
						break;
					}
					j++;
				}
				
				
				// On a match, the prefab's own "joint" is destroyed and the image is hinged to the
				// found body. Otherwise the image is hinged to its own "joint", which is
				// registered in the first free jointObj slot so later rows starting or ending
				// there share it.
				if (anchorFound == true)
				{
					Destroy(tbl.transform.Find("joint").gameObject);
					jjoint = jointObj[j].transform;
					tjoint = tbl.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
					tbl.transform.Find("image").gameObject.GetComponent<blockScript>().thisJoint = tjoint;
					tjoint.connectedBody = jjoint.gameObject.GetComponent<Rigidbody2D>();
					if (jjoint.gameObject.GetComponent<blockPointScript>())
					{
						ObjectHitConstructor(jjoint.gameObject, tbl.transform.Find("image").gameObject);
					}

					if (itemList[i] == 1)
					{
						tjoint.breakForce = jointMaxForse;
						tjoint.breakTorque = jointMaxTorque;
					}
					else if (itemList[i] == 2)
					{
						tjoint.breakForce = jointMaxForse*2;
						tjoint.breakTorque = jointMaxTorque*2;
					}
					
					tjoint.autoConfigureConnectedAnchor = false;
					Debug.Log("generating");
				}
				else
				{
					
					tjoint = tbl.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
					tbl.transform.Find("image").gameObject.GetComponent<blockScript>().thisJoint = tjoint;
					tjoint.connectedBody = tbl.transform.Find("joint").gameObject.GetComponent<Rigidbody2D>();
					if (itemList[i] == 1)
					{
						tjoint.breakForce = jointMaxForse;
						tjoint.breakTorque = jointMaxTorque;
					}
					else if (itemList[i] == 2)
					{
						tjoint.breakForce = jointMaxForse*2;
						tjoint.breakTorque = jointMaxTorque*2;
					}
					ObjectHitConstructor(tbl.transform.Find("joint").gameObject, tbl.transform.Find("image").gameObject );
					
					tjoint.autoConfigureConnectedAnchor = false;



					for (int k = 0; k < 200; k++)
					{
						if (jointObj[k] == null)
						{
							jointObj[k] = tbl.transform.Find("joint").gameObject;
							jointXYZ[k] = jointObj[k].transform.position;
							break;
						}
					}

					Debug.Log("generating0");
				}
				
				
				// The distance and angle are computed as during placement, using the saved end
				// point in place of the hit point.
				if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") - tbl.transform.position.x > 0)
				{
					deltaX = PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") - tbl.transform.position.x;
					rjdX = PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") * 1000 - tbl.transform.position.x * 1000;
				}
				else
				{
					deltaX = -(PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") - tbl.transform.position.x);
					rjdX = -(PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") * 1000 - tbl.transform.position.x * 1000);
				}
				
				if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") - tbl.transform.position.y > 0)
				{
					deltaY = PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") - tbl.transform.position.y;
					rjdY = PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") * 1000 - tbl.transform.position.y * 1000;
				}
				else
				{
					deltaY = -(PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") - tbl.transform.position.y);
					rjdY = -(PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") * 1000 - tbl.transform.position.y * 1000);
				}
				
				// Rows whose span exceeds 2.5 are spawned and priced but get no second hinge,
				// rotation or scaling, and are not entered into blocks, so a later BlocksSave
				// leaves them out.
				if (System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY) <= 2.5)
				{
					
					if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") > tbl.transform.position.x &
					    PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "endy") + limit < tbl.transform.position.y &
					    PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy")  - limit > tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, 0);
					}
					else if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") + limit < tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx")- limit > tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") > tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, 90);
					}
					else if (PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "endx")  < tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "endy") + limit < tbl.transform.position.y &
					         PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "endy") - limit > tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, 180);
					}
					else if (PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "endx") + limit < tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") - limit > tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "endy") < tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, 270);
					}
					else if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") >= tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" +  Convert.ToString(i) + "endy") >= tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, (90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX - 45) / 7 + 90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX);
					}
					else if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") < tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") >= tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, 180 - ((90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX - 45) / 7 + 90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX));
					}
					else if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") < tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") < tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, 180 + ((90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX - 45) / 7 + 90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX));
					}
					else if (PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") >= tbl.transform.position.x &
					         PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") < tbl.transform.position.y)
					{
						tbl.transform.eulerAngles = new Vector3(0, 0, -((90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX - 45) / 7 + 90 / (rjdX + rjdY) * (rjdY / rjdX) * rjdX));
					}
					
					
					
					
					
					// Example: a span of 2.5 is cut to 2 whole units, giving an x scale of 2.6 and
					// a local x of 1.25.
					tbl.transform.Find("image").localScale = (new Vector3((Convert.ToInt32(System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY)*100000))/100000*1.3f, 0.15F, 1));
					tbl.transform.Find("image").localPosition = (new Vector3((Convert.ToInt32(System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY)*100000))/200000f, 0, 0));
					
					
					
					
					
					if(tbl.transform.Find("jointF"))
					{
						tbl.transform.Find("jointF").position = new Vector3(PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx"), PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy"), 0f);
					}
					
					if(tbl.transform.Find("joint"))
					{
						tbl.transform.Find("joint").localPosition = new Vector3(0f,0f,0f);
					}
					
					anchorFound = false;

					j = 0;
					while (j < 200)
					{
						// The end lookup compares the saved integer end with jointXYZ rounded by
						// Convert.ToInt16, unlike the start lookup, which uses Vector3 equality.
						if ( PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endx") == Convert.ToInt16(jointXYZ[j].x) & PlayerPrefs.GetInt("i" + Convert.ToString(i) + "endy") == Convert.ToInt16(jointXYZ[j].y) & jointObj[j] != null)
						{
							anchorFound = true;
							Debug.Log("jointF__lastTrue:"+i);
							break;
						}
						j++;
					}

					Debug.Log("jointF_______TorF_1:"+i+"____"+Convert.ToString(anchorFound));
					
					//generating codes
					{
						// BlocksEnter receives this row's item, so the stored material matches the
						// save. The row it fills is the first free one, which can differ from i.
						if (anchorFound == true)
						{
							Destroy(tbl.transform.Find("jointF").gameObject);
							jjoint = jointObj[j].transform;
							sjoint = tbl.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
							tbl.transform.Find("image").gameObject.GetComponent<blockScript>().secJoint = sjoint;
							BlocksEnter(blocks,tbl, jjoint.gameObject, itemList, item);

							sjoint.connectedBody = jjoint.gameObject.GetComponent<Rigidbody2D>();
							if (itemList[i] == 1)
							{
								sjoint.breakForce = jointMaxForse;
								sjoint.breakTorque = jointMaxTorque;
							}
							else if (itemList[i] == 2)
							{
								sjoint.breakForce = jointMaxForse*2;
								sjoint.breakTorque = jointMaxTorque*2;
							}
							
							if (jointObj[j].GetComponent<blockPointScript>())
							{
								ObjectHitConstructor(jjoint.gameObject, tbl.transform.Find("image").gameObject);
							}
							sjoint.autoConfigureConnectedAnchor = false;
							Debug.Log("generating1");
						}
						else
						{
							sjoint = tbl.transform.Find("image").gameObject.AddComponent<HingeJoint2D>();
							tbl.transform.Find("image").gameObject.GetComponent<blockScript>().secJoint = sjoint;
							sjoint.connectedBody = tbl.transform.Find("jointF").gameObject.GetComponent<Rigidbody2D>();
							BlocksEnter(blocks, tbl, tbl.transform.Find("jointF").gameObject, itemList, item);

							if (itemList[i] == 1)
							{
								sjoint.breakForce = jointMaxForse;
								sjoint.breakTorque = jointMaxTorque;
							}
							else if (itemList[i] == 2)
							{
								sjoint.breakForce = jointMaxForse*2;
								sjoint.breakTorque = jointMaxTorque*2;
							}
							ObjectHitConstructor(tbl.transform.Find("jointF").gameObject, tbl.transform.Find("image").gameObject );
							sjoint.autoConfigureConnectedAnchor = false;

							for (int k = 0; k < 200; k++) 
							{
								if (jointObj [k] == null)
								{
									jointObj [k] = tbl.transform.Find ("jointF").gameObject;
									jointXYZ [k] = jointObj [k].transform.position;
									break;
								}
							}

							Debug.Log("generating10");
						}
						Debug.Log("jointF_______TorF_2:"+i);

						//joint fixing function
						{
							// This uses the same anchor rule as placement: ±0.386 for axis-aligned
							// blocks, ±0.55 for image scale between 1.2 and 1.4, and ±0.43
							// otherwise.
							if (tbl.transform.eulerAngles.z % 90 == 0 | tbl.transform.eulerAngles.z == 0)
							{
								tjoint.anchor = new Vector3(-0.386f, 0, 0);
								sjoint.anchor = new Vector3(0.386f, 0, 0);
							}
							else if (tjoint.gameObject.transform.localScale.x > 1.2 & tjoint.gameObject.transform.localScale.x < 1.4)
							{
								tjoint.anchor = new Vector3(-0.55f, 0, 0);
								sjoint.anchor = new Vector3(0.55f, 0, 0);
							}
							else
							{
								tjoint.anchor = new Vector3(-0.43f, 0, 0);
								sjoint.anchor = new Vector3(0.43f, 0, 0);
							}
							
						}
						tjoint.connectedAnchor = new Vector3(0f,0f,0f);
						sjoint.connectedAnchor = new Vector3(0f,0f,0f);
						
						
						// As in placement, the root is left at the start point for BlocksSave to
						// read.
						tbl.transform.Find("image").SetParent(null);
						if (tbl.transform.Find("joint"))
						{
							tbl.transform.Find("joint").SetParent(null);
						}
						if (tbl.transform.Find("jointF"))
						{
							tbl.transform.Find("jointF").SetParent(null);
						}
						
						Debug.Log("jiont_" + i + "_______cool");
					}
					
					
				}
				
			}

			Debug.Log("joint_________" + i + "__end");
			
		}
		// Resetting "play" makes the next load of this level a build-mode load unless the play
		// button sets it again.
		PlayerPrefs.SetInt ("play", 0);
		PlayerPrefs.Save ();
		return 	money;		
	}








	
	void OnGUI () 
	{
	}
}
