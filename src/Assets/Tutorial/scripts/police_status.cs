/*
 * Runs the chase each frame. It shows distance travelled, sets the level from exp, spawns pursuing
 * cops for that level and cycles two obstacles ahead of the player. Main must run before Update,
 * because it looks up the HUD objects and obstacles and seeds both obstacle timers. Baricade and
 * Shipis follow one pattern. When a countdown drops below zero, the obstacle is placed 45 units
 * ahead and car_resp is disabled. Once the player is 13 units past it, car_resp is re-enabled, the
 * obstacle is lifted to y 111 and a new delay is drawn.
 */
using UnityEngine;

public class police_status : MonoBehaviour {

GUITexture  star1;
GUITexture  star2;
GUITexture  star3;
GUITexture  star4;
GUITexture  star5;
public int level = 1;
public int exp = 0;
GUIText     goldT;
public int  gold = 0;
public GameObject   cop1;
public GameObject   cop2;
public int   cop1c = 0;
public int   cop2c = 0;
private float tdt;

public void Update() {
	tdt = Time.deltaTime;
	// Distance is four times the floored z, so z 12.7 shows "48 m".
	goldT.text = Mathf.Floor(transform.position.z) * 4 + " m";
	
	if(exp > 70)        level=2;
	// From level 3 on, neither spawn method runs.
	if(exp > 200)       level=3;
	if(level==1)        level1();
	if(level==2)        level2();
	Baricade();
	Shipis();
	}

public void level1() {
	Color newColor = star1.color;
	newColor.a = 0.5f;
	star1.color = newColor;
	// cop1c is only ever incremented, so level 1 spawns at most two cop1, each 15 to 25 units
	// behind.
	if(cop1c<2) {
		GameObject o = (GameObject)Instantiate(cop1, transform.position+new Vector3(0,0,Random.Range(-25,-15)), cop1.transform.rotation);
		Vector3 pos = o.transform.position;
		pos.x=Random.Range(-2,2);
		o.transform.position=pos;
		cop1c++;
		}
	}

public void level2() {
	Color newColor = star2.color;
	newColor.a = 0.5f;
	star2.color = newColor;
	// cop1c carries over from level 1, so after two spawns there this branch adds none.
	if(cop1c<1) {
		GameObject o = (GameObject)Instantiate(cop1, transform.position+new Vector3(0,0,Random.Range(-25,-15)), cop1.transform.rotation);
		Vector3 pos = o.transform.position;
		pos.x=Random.Range(-2,2);
		o.transform.position=pos;
		cop1c++;
		}
	if(cop2c<2) {
		GameObject o = (GameObject)Instantiate(cop2, transform.position+new Vector3(0,0,Random.Range(-25,-15)), cop2.transform.rotation);
		Vector3 pos = o.transform.position;
		pos.x=Random.Range(-2,2);
		o.transform.position=pos;
		cop2c++;
		}
	}

private GameObject auto_baricade;
private float baric;
public void Baricade() {
	if(baric > 0)
		baric-=tdt;
	// Placement needs an overshoot below zero; pinning baric to 0 keeps this block from repeating.
	if(baric < 0) {
		auto_baricade.transform.position = transform.position+new Vector3(0,0,45);
		Vector3 pos = auto_baricade.transform.position;
		pos.x=0;
		auto_baricade.transform.position=pos;						
		GetComponent<car_resp>().enabled = false;
		baric = 0;
		}
	if(transform.position.z > auto_baricade.transform.position.z+13 && baric == 0) {
		GetComponent<car_resp>().enabled = true;
		// Integer division shortens delays as the level rises: level 2 draws from 15 up to 35.
		baric = Random.Range(30/level,70/level);
		
		Vector3 pos = auto_baricade.transform.position;
		pos.y=111;
		auto_baricade.transform.position=pos;
		
		auto_baricade.GetComponent<auto_baricade1>().refresh = 0;
		}
	}

private GameObject shipi;
private float shipic;
public void Shipis() {
	if(shipic > 0)
		shipic-=tdt;
	if(shipic < 0) {
		shipi.transform.position = transform.position+new Vector3(0,0,45);
		// Keeps x within -1.5 to 1.5.
		if(shipi.transform.position.x > 1.5f) {
			Vector3 pos = shipi.transform.position;
			pos.x=1.5f;
			shipi.transform.position=pos;	
			}
		if(shipi.transform.position.x < -1.5f) {
			Vector3 pos = shipi.transform.position;
			pos.x=-1.5f;
			shipi.transform.position=pos;	
			}
		shipi.GetComponent<shipi1>().enabled = false;
		GetComponent<car_resp>().enabled = false;
		shipic = 0;
		}
	if(transform.position.z > shipi.transform.position.z+13 && shipic == 0) {
		GetComponent<car_resp>().enabled = true;
		shipic = Random.Range(30/level,70/level);
		
		Vector3 pos = shipi.transform.position;
		pos.y=111;
		shipi.transform.position=pos;
		
		shipi.GetComponent<shipi1>().enabled = false;
		}
	}

public void Main() {
	star1 = GameObject.Find("star1").guiTexture;
	star2 = GameObject.Find("star2").guiTexture;
	star3 = GameObject.Find("star3").guiTexture;
	star4 = GameObject.Find("star4").guiTexture;
	star5 = GameObject.Find("star5").guiTexture;
	goldT = GameObject.Find("gold").guiText;
	gold = 0;
	auto_baricade = GameObject.Find("auto_baricade");
	// Initial delays are not scaled by level.
	baric = Random.Range(30,70);
	shipi = GameObject.Find("shipi");
	shipic = Random.Range(30,70);
	}
}
