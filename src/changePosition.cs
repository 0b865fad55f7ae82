/*
 * Builds one 5 by 3 slab of floor tiles and keeps reusing it. Two of these slabs leapfrog each
 * other through plane2: each jumps 20 units ahead of the other once the player is more than 25
 * past it, then recolors its tiles and spawns coins, posts and sometimes a row of walls. During
 * play, dropDown raises waiting tiles and coins from height 12 as the player nears, and drops them
 * to -8 once passed. GameManager's mat_Index picks every material, and the death effect chains
 * tweens that end in the player's afterDead call.
 */
using UnityEngine;
using DG.Tweening;

public class changePosition : MonoBehaviour {
	public Transform playerTransform;//BallTra
	public playerScript player;
	public Transform plane2Transform;
	/// <summary>
	/// The other slab. After a jump, this slab's row 0 follows plane2's last row, so the lane fixes
	/// in changFloorBlock also recolor plane2's tiles.
	/// </summary>
	public changePosition plane2;//BallTra
	private Vector3 offset;
	public GameObject cubes;
	public GameObject floorBlock_1;//期币
	public GameObject floorBlock_2;//抛牢
	public GameObject obj_wall ;//氦
	public Material material_dead;//付胶府倔
	public GameObject cube_post ;
	public GameObject cube_post2 ;
	public GameObject cube_post3 ;
	public GameObject _camera ;
	private int row = 5;//棵荐
	private int col = 3;//拜荐
	private float rowSpace = 4.0f;//棵埃拳
	private float colSpace = 2.0f;//拜埃拳
	/// <summary>
	/// Tiles are stored row by row at index i*col+j, so the 15 slots equal row times col; row i
	/// runs along z and column j along x.
	/// </summary>
	private GameObject[] floorBlockArray = new GameObject[15];
	/// <summary>
	/// Each coin uses the index of the tile under it. After a jump a slot can hold a destroyed
	/// coin, which Unity's bool test on the object treats as missing.
	/// </summary>
	private GameObject[] golds = new GameObject[15];//酒捞袍
	/// <summary>
	/// Both material arrays are always indexed by GameManager._intance.mat_Index, so that index
	/// must stay inside their lengths.
	/// </summary>
	public Material[] material_A = new Material[10];//单迄府倔
	public Material[] material_B = new Material[10];//螟府倔
	public GameObject partic_collisionWall;
	/// <summary>
	/// Distance past GameManager's movingDistance at which the next wall row appears; it grows by
	/// 20 after each row.
	/// </summary>
	private float wallDistance = 200;
	/// <summary>
	/// The latest wall row, left to right; collisionWallEffect reads it slot by slot.
	/// </summary>
	private GameObject[] walls = new GameObject[3];
	// Use this for initialization
	void Start ()
	{
		// The starting grid is laid at ground height, with every tile in the player's color.
		addFloorBlock();
	}
	
	// Update is called once per frame
	void Update ()
	{
	 
		// Tiles only rise and fall while playing, but the jump check below runs in every state.
		if (GameManager._intance.gameState == GameControlState.PLAYING) {
			dropDown ();
		}

		 
		
		// Example: this slab is at z 100 and plane2 at 120. Once the player passes z 125 the
		// offset exceeds 25, and this slab jumps to z 140, five rows of 4 ahead of plane2.
		offset = playerTransform.position - transform.position;//plane  敲饭捞绢
		if (offset.z > 25) {
			transform.position = new Vector3(plane2Transform.position.x,plane2Transform.position.y,plane2Transform.position.z+row*rowSpace);//动狼困摹 眉农
			//官层俊巩俯
			chagePositonAndUpDate ();
		}
	}
	
	private void addFloorBlock()
	{
		//家券瘤巩合
		for (int i = 0; i < row; i++) {
			for (int j=0; j<col; j++){
				floorBlockArray[i*col+j]=Instantiate(floorBlock_1);
				// With integer halves col/2 = 1 and row/2 = 2, columns land at x -2, 0, 2 and rows
				// at z -8, -4, 0, 4, 8 around the slab.
				floorBlockArray[i*col+j].transform.position=new Vector3((j-col/2)*colSpace,0.0f,rowSpace*(i-row/2))+transform.position;
				floorBlockArray[i*col+j].transform.parent=transform;
				chageColor(floorBlockArray[i*col+j],playerTransform.tag);
				addPosts(i,j);
			}
		}
	}
	//付丛栏肺 官摆绰 牢钎
	private GameObject randomFloorBlock(){
		
		switch (Random.Range(1, 3)) { // 1 家券扼绰公扁 牢钎  
		case 1: 
			return floorBlock_1;
		case 2: //   2 港饭希扼绰公扁 牢钎
			return floorBlock_2;
		default:
			return floorBlock_1;
		}
	}
	//敬饭捞绢啊 绝绰 靛陛
	private GameObject randomNoPlayerFloorBlock()
	{
		
		switch (Random.Range(1, 2)) { // 1 家券扼绰公扁 牢钎  
		case 1: 
			if ( playerTransform.tag != floorBlock_1.tag ){
				return floorBlock_1;
			}else {
				return floorBlock_2;
			}
		case 2: //   2 港饭希扼绰公扁 牢钎
			if ( playerTransform.tag != floorBlock_2.tag ){
				return floorBlock_2;
			}else {
				return floorBlock_1;
			}
		default:
			return floorBlock_1;
		}
	}
	
	//胶魂
	private void chageMaterialColor(GameObject ob, string tag){
		string tempTag = tag;
		if( tag == floorBlock_1.tag ){
			ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
			
			ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter> ().sharedMesh; 
		}else if( tag == floorBlock_2.tag){
			ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
			ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter> ().sharedMesh; 
		}else if (tag =="default") {		//狼档 悼老吝
			switch (Random.Range(1, 3)) { // 1 家券扼绰公扁 牢钎  
			case 1: 
				ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
				ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter> ().sharedMesh; 
				tempTag=floorBlock_1.tag;
				break;
			case 2: //   2 港饭希扼绰公扁 牢钎
				ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
				ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter> ().sharedMesh; 

				tempTag=floorBlock_2.tag;
				break;
			default:
				ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];

				ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter> ().sharedMesh; 

				tempTag=floorBlock_1.tag;
				break;
			}
		}else {
			ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
		}
		ob.tag = tempTag;
	}
	
	/// <summary>
	/// Gives a tile the material and mesh for a tag. floorBlock_1's tag takes material_A and that
	/// prefab's mesh, and floorBlock_2's tag takes material_B and its mesh. "default" picks one of
	/// the two at random and stores that prefab's tag on the tile. Any other tag only gets
	/// material_A but is still written to the tile.
	/// </summary>
	private void chageColor(GameObject ob, string tag){
		string tempTag = tag;
		if( tag == floorBlock_1.tag ){
			ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
			ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter> ().sharedMesh; 
		}else if( tag == floorBlock_2.tag){
			ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
			ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter> ().sharedMesh; 
		}else if (tag =="default") {		//狼档 悼老吝
			// Random.Range with ints excludes its maximum, so this yields 1 or 2 with equal odds.
			switch (Random.Range(1, 3)) { // 1 家券扼绰公扁 牢钎  
			case 1: 
				ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
				ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter> ().sharedMesh; 
				tempTag=floorBlock_1.tag;
				break;
			case 2: //   2 港饭希扼绰公扁 牢钎
				ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
				ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter> ().sharedMesh; 
				
				tempTag=floorBlock_2.tag;
				break;
			default:
				ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
				
				ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter> ().sharedMesh; 
				
				tempTag=floorBlock_1.tag;
				break;
			}
		}else {
			ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
		}
		ob.tag = tempTag;
	}

	/// <summary>
	/// Rebuilds a slab that has just jumped ahead. Each tile gets a random color, then fixes force
	/// a player-colored tile into every row and patch lane links to the row behind. Tiles and new
	/// coins are then lifted to height 12 and hidden until dropDown raises them.
	/// </summary>
	private void changFloorBlock()
	{//杭贰啊扁
		//三扼公 积己栏搁 官巢府 檬扁拳
		if ( playerTransform.position .z >= wallDistance+GameManager._intance.movingDistance && transform.tag=="plane1") {
			GameManager._intance.movingDistance +=wallDistance;
			wallDistance += 20;
				
			for (int k=-1; k<=1; k++){
				walls[k+1]=Instantiate(obj_wall);
				// The walls stand at x -2, 0, 2 and 17.75 behind this slab's center, so they are
				// placed over plane2's tiles.
				walls[k+1].transform.position= new Vector3(k*colSpace,1.25f,-(rowSpace*4+1.75f)) +  transform.position ;
				walls[k+1].transform.parent=transform;
				// Walls are triggers, not solid colliders, and the name wall lets the next jump's
				// cleanup destroy them.
				walls[k+1].GetComponent<Collider>().isTrigger=true;
				walls[k+1].name="wall";
			}
		}
		for (int i = 0; i < row; i++) {
			for (int j=0; j<col; j++){
				// Skips the rebuild of every tile while the slab is not ahead of the player.
				if ( transform.position .z > playerTransform.position.z ){
					
					chageColor (floorBlockArray [i * col + j], "default");//官肺 茄锅 夯阑乔
					
					// At the last column the whole row has been recolored. If none of its three
					// tiles matches the player, one random lane is set to the player's color, so
					// every row keeps a matching tile.
					if (j == col-1 && floorBlockArray [i * col + j].tag != playerTransform.tag && floorBlockArray [i * col + j-1].tag != playerTransform.tag && floorBlockArray [i * col + j-2].tag != playerTransform.tag){
						int t=Random.Range(0,col);
						chageColor (floorBlockArray [i * col + t], playerTransform.tag);
					}
					// Suppose this row's left tile is not the player's, the left tile behind is,
					// and the right tile behind is not. Then the middle tile behind is set to the
					// player's color so the path can step across. For row 0, the row behind is
					// plane2's last row. At j 0 and 1, the checks on later columns read tags left
					// from the previous layout.
					if( i>0 && floorBlockArray [i * col ] .tag != playerTransform .tag 
					   && floorBlockArray[(i-1)*col].tag == playerTransform.tag && floorBlockArray [(i -1) * col+2].tag != playerTransform .tag ){
						chageColor (floorBlockArray [(i -1) * col +1], playerTransform.tag);
					}else if(i==0 && floorBlockArray [i * col ] .tag != playerTransform .tag 
					         && plane2.floorBlockArray [(row-1) * col].tag == playerTransform.tag
					         && plane2.floorBlockArray [(row-1) * col+2].tag != playerTransform.tag){		//贸澜 官差佛搁
						chageColor (plane2.floorBlockArray [(row -1) * col +1], playerTransform.tag);
					}
					
					// Mirror of the case above: this row's right tile is unsafe, the right lane
					// behind is safe and the left behind is not, so the middle tile behind is made
					// safe.
					if( i>0 && floorBlockArray [i * col +2] .tag != playerTransform .tag 
					   && floorBlockArray[(i-1)*col+2].tag == playerTransform.tag && floorBlockArray [(i-1) * col ].tag != playerTransform .tag ){
						chageColor (floorBlockArray [(i-1) * col +1], playerTransform.tag);
					}else if(i==0 && floorBlockArray [i * col +2] .tag != playerTransform .tag 
					         && plane2.floorBlockArray [(row-1) * col+2].tag == playerTransform.tag 
					         && plane2.floorBlockArray [(row-1) * col].tag != playerTransform.tag){
						chageColor (plane2.floorBlockArray [(row -1) * col+1], playerTransform.tag);
					}
					
					// Both outer lanes here are unsafe while both outer lanes behind are safe, so
					// the middle tile behind is made safe.
					if( i>0 && floorBlockArray [i * col +2] .tag != playerTransform .tag 	&& floorBlockArray [i * col ] .tag != playerTransform .tag
					   && floorBlockArray[(i-1)*col+2].tag == playerTransform.tag && floorBlockArray [(i-1) * col ].tag == playerTransform .tag ){
						chageColor (floorBlockArray [(i-1) * col +1], playerTransform.tag);
					}else if(i==0 && floorBlockArray [i * col+2] .tag != playerTransform .tag && floorBlockArray [i * col ] .tag != playerTransform .tag 
					         && plane2.floorBlockArray [(row-1) * col+2].tag == playerTransform.tag && plane2.floorBlockArray [(row-1) * col].tag == playerTransform.tag){
						chageColor (plane2.floorBlockArray [(row-1) * col +1], playerTransform.tag);
					}
					
					
					// The middle lane breaks: the middle tile behind is safe and this one is not.
					// An outer tile behind is made safe instead: the left one if this row's left
					// tile matches, otherwise the right one.
					if( i>0 && floorBlockArray [i * col +1] .tag != playerTransform .tag && floorBlockArray[(i-1)*col+1].tag == playerTransform.tag ){
						if(floorBlockArray [i * col ].tag == playerTransform .tag){
							chageColor (floorBlockArray [(i-1) * col ], playerTransform.tag);
						}else {
							chageColor (floorBlockArray [(i-1) * col +2], playerTransform.tag);
						}
					}else if (i==0 && floorBlockArray [i * col +1] .tag != playerTransform .tag && plane2.floorBlockArray [(row-1) * col+1].tag == playerTransform.tag ){
						if(floorBlockArray [i * col ].tag == playerTransform .tag){
							chageColor (plane2.floorBlockArray [(row-1) * col], playerTransform.tag);
						}else {
							chageColor (plane2.floorBlockArray [(row-1) * col +2], playerTransform.tag);
						}
					}
					
					
					
					// Random.Range(1,5) gives 1 to 4, so half of the matching tiles get a coin;
					// the last row gets none here.
					if(floorBlockArray [i * col +j].tag == playerTransform .tag  && Random.Range(1,5) < 3  && i != row-1){ //橇饭捞绢客 鞍篮 浆栏肺 鞍大佬 积己	
						
						
						golds[i * col+j] = Instantiate ( cubes);
						// Coins start at height 12 and inactive, then rise with their tile in
						// dropDown.
						golds[i * col+j].transform.position =new Vector3((j-col/2)*colSpace,12.0f,rowSpace*(i-row/2))+transform.position;
						
						golds[i * col+j].transform.parent=transform;
						golds[i * col+j].SetActive(false);
					}
					
					
					addPosts(i,j);
					// Height 12 marks a tile as waiting; dropDown only raises tiles found exactly
					// at 12.
					floorBlockArray[i*col+j].transform.position=new Vector3((j-col/2)*colSpace,12.0f,rowSpace*(i-row/2))+transform.position;
					
					 
					
					floorBlockArray[i * col +j].SetActive(false);
					
				}
			}
		}
	}
		//公积甫 敬媚滴绊 投瘤辑绰沥焊甫 旧促矫 绵馈摹悼
	public void chagePositonAndUpDate(){
		// Removes the coins, posts and walls the previous layout parented here (tag colorGold or
		// post, or name wall). Tiles stay and are reused.
		foreach (Transform child in transform) {
			if(child.tag == "colorGold" ||  child.tag == "post" || child.name == "wall")Destroy (child.gameObject); 
		}
		changFloorBlock ();
	}
		
	
	/// <summary>
	/// Moves each tile and coin through its life by height. A tile resting at y 0 more than 4 units
	/// behind the player tweens to -8. A tile waiting at y 12, between 5 and 90 units ahead, is
	/// shown and tweened to 0. Example: with the player at z 100, waiting tiles between z 105 and
	/// 190 rise and resting tiles below z 96 fall. The random extra durations stagger the tiles.
	/// </summary>
	private void dropDown(){
		for (int i = 0; i < row; i++) {
			for (int j=0; j<col; j++){

				if (floorBlockArray[i*col+j].transform.position.z +4<playerTransform.position.z  ){
					// The exact height checks start each tween only from its start height, so a
					// tile falls only after its rise has ended at 0.
					if(floorBlockArray[i*col+j].transform.position.y ==0.0f){

						floorBlockArray[i*col+j].transform.DOMove(new Vector3((j-col/2)*colSpace,-8.0f,rowSpace*(i-row/2))+transform.position,0.1f + Random.Range(0f, 0.2f)).SetEase( Ease.InSine );
					} 
				}

				
			
				if (floorBlockArray[i*col+j].transform.position.z  -90<playerTransform.position.z ){
					if (floorBlockArray[i*col+j].transform.position.z > playerTransform.position.z+5.0f){
						if(floorBlockArray[i*col+j].transform.position.y ==12.0f){
							floorBlockArray[i*col+j].SetActive(true);
							floorBlockArray[i*col+j].transform.DOMove(new Vector3((j-col/2)*colSpace,0.0f,rowSpace*(i-row/2))+transform.position,0.5f + Random.Range(0f, 0.3f)).SetEase( Ease.InSine );
						}
					}
				}

			
				//	酒捞袍
				if (golds[i*col+j] )//null 老锭         
				{
					
					if( golds[i*col+j].transform.position.z +4<playerTransform.position.z   ){
						// A coin falls only once the tile under it is resting at height 0.
						if(floorBlockArray[i*col+j].transform.position.y ==.0f){
							golds[i*col+j].transform.DOMove(new Vector3((j-col/2)*colSpace,-8.0f,rowSpace*(i-row/2))+transform.position,0.1f + Random.Range(0f, 0.2f)).SetEase( Ease.InSine );
						}
						
					}
					
					if (golds[i*col+j].transform.position.z  -90<playerTransform.position.z ){
						if (golds[i*col+j].transform.position.z  > playerTransform.position.z+5.0f){
							if(golds[i*col+j].transform.position.y ==12.0f){
								
								
								golds[i*col+j].SetActive(true);
								// Coins settle at height 0.75, above their tile.
								golds[i*col+j].transform.DOMove(new Vector3((j-col/2)*colSpace,0.75f,rowSpace*(i-row/2))+transform.position,0.5f + Random.Range(0f, 0.3f)).SetEase( Ease.InSine );

							}
							
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reapplies material_A or material_B to each tile by its tag, using the current mat_Index, so
	/// the floor follows a changed index without touching tags or meshes.
	/// </summary>
	public void collisionChangColor(){
		for (int i = 0; i < row; i++) {
			for (int j=0; j<col; j++){
				if(floorBlockArray[i*col+j].tag == floorBlock_1.tag){
					floorBlockArray[i*col+j].GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
				}else if (floorBlockArray[i*col+j].tag == floorBlock_2.tag){
					floorBlockArray[i*col+j].GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
				}
			}
		}
	}
	
	
	/// <summary>
	/// Shakes the camera, then flashes the hit tile: after 0.1 s it takes material_dead's color and
	/// after 0.2 s material_B's color. That second step starts deadEffect2. Zero-length DOColor
	/// tweens make each step an instant switch at its delay.
	/// </summary>
	public void deadEffect(GameObject ob){
		
		_camera.transform.DOShakePosition (0.4f, 1f, 30);
		for (int i=1; i<=2; i++) {
			if ( i%2 == 1){
				ob.GetComponent<Renderer> ().material.DOColor(material_dead.color, 0f).SetDelay(0.10f * i);
			}else if (i==2){

				ob.GetComponent<Renderer> ().material.DOColor(material_B[GameManager._intance.mat_Index].color, 0f).SetDelay(0.10f * i).OnComplete(deadEffect2);
			}else{
				ob.GetComponent<Renderer> ().material.DOColor(material_B[GameManager._intance.mat_Index].color, 0f).SetDelay(0.10f * i);
			}
		}
	}
	

	public void deadEffect2(){
		
		// The sound and the player's afterDead call wait until this 0.2 s shake completes.
		player.transform.DOShakePosition (0.2f, 0.6f,100).OnComplete(afterDeath);

	}
	private void afterDeath() {
		Singleton<Sound>.Instance.PlayEffect("boom");
		player.afterDead ();
	}
	/// <summary>
	/// Each of the three walls is destroyed after 2 s. A hit particle is placed at its base and
	/// parented to it, so the particle is destroyed with the wall. Slot k matches the wall at x
	/// (k-1)*2.
	/// </summary>
	public void collisionWallEffect(){
		
		for (int k=0; k<3; k++){
			Destroy(walls[k],2f);

			GameObject coll=  Instantiate(partic_collisionWall);
			coll.transform.position= new Vector3((k-1)*colSpace,0.25f,-(rowSpace*4+1.75f)) +  transform.position ;
			coll.transform .parent=walls[k].transform;

		}
		return;
	}
	
	/// <summary>
	/// Adds a side post at the left edge of row 1 and at the right edge of row 3, each with 1 in 2
	/// odds; with five rows, i%5 is just i. The prefab follows GameManager's PostIndex 1 to 3, and
	/// any other value uses cube_post.
	/// </summary>
	private void addPosts(int i, int j)
	{
		if( (i%5 == 1  && j == 0  && Random.Range(1,3)==1) || (i%5 == 3  && j == 2 && Random.Range(1,3)==1 ) ){
			GameObject  posts;
			switch (GameManager._intance.PostIndex) {
			case 1:
				posts = Instantiate (cube_post);
				break;
			case 2:
				posts = Instantiate (cube_post2);
				break;
			case 3:
				posts = Instantiate (cube_post3);
				break;
			default:
				posts = Instantiate (cube_post);
				break;
					
			}
			if( j== 0){
				// Left posts land at x (0-1)*2 - 4 - 1 = -7 and right posts at (2-1)*2 + 4 + 1 =
				// 7, 5 units beyond the outer lanes, at height -6.
				posts.transform.position = new Vector3 ((j - col / 2) * colSpace - 2 * colSpace-1, -6.0f , rowSpace *(i - row/2)) + transform.position;
			}else {
				posts.transform.position = new Vector3 ((j - col / 2) * colSpace + 2 * colSpace+1, -6.0f , rowSpace *(i - row/2)) + transform.position;
			}
			
			// The cleanup in chagePositonAndUpDate only looks at this slab's children.
			posts.transform.parent=transform;
			
			
		}
	}
	
	
}
