/*
 * Plays a firecracker string burning down and bursting into paper notes. A left click starts the
 * spark at the top fuse cube (Cube16 by default) and moves it toward Cube0, hiding each cube it
 * reaches. At the end the body hides and 30 RMB pieces fly out with random velocities. Two seconds
 * later Init shows the cubes and body again and stops moving the pieces.
 */
using UnityEngine;

public class SPFBigFirecracker : MonoBehaviour {
	public Transform effectTrans;
	public float fireSpeed = 0.1f;
	public int cubeMaxIndex = 16;
	public ParticleSystem[] effects;

	public Object exploPrefab;
	public Object rmbPrefab;

	private Transform[] fusees;
	private bool canFire;
	private bool canExplo;
	private int currFuseIndex;

	private int rmbCount = 30;
	private RMB[] rmbs;

	void Awake(){
		rmbs = new RMB[rmbCount];
		for (int i = 0; i < rmbCount; i++) {
			rmbs[i] = new RMB();
			rmbs[i].trans = (Instantiate(rmbPrefab) as GameObject).transform;
			rmbs[i].trans.SetParent(transform);
		}
	}

	void Start(){
		for (int i = 0; i < effects.Length; i++) {
			effects[i].Stop(true);
		}

		//fusees
		fusees = new Transform[cubeMaxIndex + 1];
		for (int i = 0; i <= cubeMaxIndex; i++) {
			// Expects children named Cube0 up to Cube{cubeMaxIndex}.
			fusees[i] = transform.FindChild("Cube" + i);
		}
	}

	void Update(){

		if(canFire){
			Transform t = fusees[currFuseIndex];
			effectTrans.position = Vector3.MoveTowards(effectTrans.position,t.position,fireSpeed * Time.deltaTime);

			// A cube counts as reached when the spark is within one frame's step of it.
			if((effectTrans.position - t.position).magnitude <= fireSpeed * Time.deltaTime){
				t.renderer.enabled = false;
				currFuseIndex --;
				if(currFuseIndex <= 0){
					fusees[0].renderer.enabled = false;
					Explosion();
					canFire = false;
				}
			}
		}

		if(canExplo){
			for (int i = 0; i < rmbCount; i++) {
				rmbs[i].Update();
			}
		}

		if (Input.GetMouseButtonDown(0)) {
			Fire();
		}
	}

	void Fire(){
		for (int i = 0; i < effects.Length; i++) {
			effects[i].Play(true);
		}
		currFuseIndex = cubeMaxIndex;
		canFire = true;
	}

	void Explosion(){
		for (int i = 0; i < effects.Length; i++) {
			effects[i].Stop(true);
		}
		renderer.enabled = false;
		for (int i = 0; i < rmbCount; i++) {
			rmbs[i].Init();
		}
		canExplo = true;

		Invoke("Init",2);
	}

	void Init(){
		for (int i = 0; i <= cubeMaxIndex; i++) {
			fusees[i].renderer.enabled = true;
		}
		renderer.enabled = true;
		canExplo = false;
	}

	class RMB{
		internal Transform trans;
		Vector3 moveSpeed;
		Vector3 angleSpeed;
		internal void Init(){
			trans.localPosition = Vector3.zero;
			// Uses the integer Random.Range, so each component is a whole number from -1000 to
			// 999.
			moveSpeed = new Vector3(Random.Range(-1000,1000),Random.Range(-1000,1000),Random.Range(-1000,1000));
			angleSpeed = new Vector3(Random.Range(-1000,1000),Random.Range(-1000,1000),Random.Range(-1000,1000));
		}
		internal void Update(){
			trans.localPosition += moveSpeed * Time.deltaTime;
			// Speed halves every frame, so a piece travels about twice its first step: 800 units/s
			// at 0.02 s moves 16, then 8, then 4, about 32 in all.
			moveSpeed += (Vector3.zero - moveSpeed) * 0.5f;
			trans.localEulerAngles += angleSpeed;
			angleSpeed += (Vector3.zero - angleSpeed) * 0.5f;
		}
	}

}
