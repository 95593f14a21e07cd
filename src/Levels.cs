/*
 * Runs a rescue level's objective chain from the trigger contacts of the object it sits on, which
 * must have a Rigidbody. Touching a victim trigger freezes the object over the victim and shows
 * the stretcher, and the Stretcher trigger then restores control. After that, the Level value in
 * PlayerPrefs decides whether the next victim, the hospital or completion follows. Completion
 * always goes through gameplay.SendMessage to level_complete_dailoug.
 */
using UnityEngine;
using System.Collections;

public class Levels : MonoBehaviour
{

	/// <summary>
	/// Scene objects wired in the Inspector; Start replaces mainCam with the object tagged
	/// MainCamera.
	/// </summary>
	public GameObject levelcomplete;
	public GameObject ambulance;
	public GameObject stretcher;
	public GameObject stretchercam;
	public GameObject mainCam;
	public GameObject Main;
	public GameObject arrow;
	public GameObject hospital;
	public GameObject hospital_arrow;
	public GameObject arrow2;
	public GameObject arrow3;
	public GameObject arrow4;
	public GameObject zaltanix2;
	public GameObject zaltanix3;
	public GameObject zaltanix4;
	public GameObject gameplay;
	/// <summary>
	/// Set when a victim is picked up; while it is true, Update starts show1 every frame.
	/// </summary>
	bool is_kinematics;

	void Start ()
	{
		levelcomplete.SetActive (false);
		stretcher.SetActive (false);
		mainCam = GameObject.FindGameObjectWithTag ("MainCamera");
	}

	void Update ()
	{
		if (is_kinematics == true) {
				StartCoroutine ("show1");		
		}
	}

	/// <summary>
	/// After 100 s of scaled time, clears isKinematic so physics moves the object again.
	/// </summary>
	IEnumerator show1 ()
	{
		yield return new WaitForSeconds (100.0f);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
	}

	void OnTriggerEnter (Collider col)
	{
		// Pickup: snaps this object's x and z onto the victim while keeping its height, and makes
		// the body kinematic so it stays there. It also disables car control through Main and sets
		// the ambulance animator's check flag.
		if (col.gameObject.name == "ZaltanixItems") {
			GameObject.Find ("Stretcher").GetComponent<AudioSource> ().Play ();
			arrow.SetActive (false);
			Main.SendMessage ("disableCarControl");
			Debug.Log ("The collider name is : " + col.gameObject.name);
			ambulance.GetComponent<Animator> ().SetBool ("check", true);
			col.transform.gameObject.SetActive (false);
			stretcher.SetActive (true);
			float x, z;
			x = col.gameObject.transform.position.x;
			z = col.gameObject.transform.position.z;
			this.gameObject.transform.position = new Vector3 (x, this.gameObject.transform.position.y, z);
			this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			is_kinematics = true;
			mainCam.SetActive (false);
		}

		if (col.gameObject.name == "ZaltanixItems2") {
			
			arrow2.SetActive (false);

			// Second victim: levels 3 and 6 reveal the hospital, levels 4 and 5 finish at once,
			// levels 7 to 9 reveal the third victim, and level 10 only hides this trigger.
			int level_no = PlayerPrefs.GetInt ("Level");
			if (level_no == 3 || level_no == 6) {

				col.transform.gameObject.SetActive (false);
				
				hospital.SetActive (true);
				
				hospital_arrow.SetActive (true);

			}
			if(level_no==4 || level_no==5){
				mainCam.SetActive (false); 
				gameplay.SendMessage ("level_complete_dailoug");
			}
			if(level_no == 7 || level_no == 8 || level_no == 9){
				col.transform.gameObject.SetActive(false);
				zaltanix3.SetActive(true);
				arrow3.SetActive(true);
			}
			if(level_no == 10){
				col.transform.gameObject.SetActive(false);
			}
		}

		if (col.gameObject.name == "ZaltanixItems3") {


			arrow3.SetActive (false);
			// Third victim: level 7 finishes, level 8 reveals the hospital, and levels 9 and 10
			// reveal the fourth victim.
			int level_no = PlayerPrefs.GetInt ("Level");
			if (level_no == 7) {
				col.transform.gameObject.SetActive(false);
				gameplay.SendMessage ("level_complete_dailoug");
				this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			}
			if (level_no == 8) {
				col.transform.gameObject.SetActive(false);
				hospital.SetActive(true);
				hospital_arrow.SetActive(true);
			}
			if (level_no == 9 || level_no == 10) {
				col.transform.gameObject.SetActive(false);
				zaltanix4.SetActive(true);
				arrow4.SetActive(true);
			}
		}

		if (col.gameObject.name == "ZaltanixItems4") {

			arrow4.SetActive (false);
			// Fourth victim: levels 9 and 10 both reveal the hospital, but level 10 does so
			// without its arrow.
			int level_no = PlayerPrefs.GetInt ("Level");
			if (level_no == 9) {
				col.transform.gameObject.SetActive(false);
				hospital.SetActive(true);
				hospital_arrow.SetActive(true);
			}
			if (level_no == 10) {
				col.transform.gameObject.SetActive(false);
				hospital.SetActive(true);
			}
		}


		// Reverses the pickup: car control, camera and physics return, and the stretcher is
		// hidden. Levels 1 and 2 end here, level 3 moves on to the hospital, levels 4 to 10 show
		// the second victim, and level 10 also shows the third victim at once.
		if (col.gameObject.name == "Stretcher") {
			
			Main.SendMessage ("enableCarControl");
			mainCam.SetActive (true);
			Debug.Log ("The collider name is : " + col.gameObject.name);
			this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			ambulance.GetComponent<Animator> ().SetBool ("check", false);
			stretcher.SetActive (false);
			mainCam.SetActive (true);

			int level_no = PlayerPrefs.GetInt ("Level");
			if (level_no == 1 || level_no == 2) {
				gameplay.SendMessage ("level_complete_dailoug");
				this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			}
			if (level_no == 3) {
				hospital.SetActive (true);
				hospital_arrow.SetActive (true);
			}
			if(level_no == 4 || level_no == 5 || level_no == 6 || level_no == 7 || level_no == 8 || level_no == 9 || level_no == 10){
				arrow2.SetActive(true);
				zaltanix2.SetActive(true);
			}
			if(level_no == 10){
				zaltanix3.SetActive(true);
			}
			this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		}

		// Only levels 3, 6, 8, 9 and 10 complete on reaching the hospital; on any other level the
		// trigger object is just hidden.
		if (col.gameObject.name == "Hospitalitems") {
			mainCam.SetActive (true);
			Debug.Log ("The collider name is : " + col.gameObject.name);
			col.transform.gameObject.SetActive (false);
			int level_no = PlayerPrefs.GetInt ("Level");
			if (level_no == 3 || level_no == 6 || level_no == 8 || level_no == 9 || level_no == 10) {
				gameplay.SendMessage ("level_complete_dailoug");
				this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			}			
		}
	}
}
