using UnityEngine;

//основной скрипт игрока

[System.Serializable]
public class controller : MonoBehaviour {

	//скорость игрока
	public float speed;
	//макс скорость игрока
	public float max_speed;

    private GUIText speeder, mspds;

	private float tdt;

	private GUITexture left_bt, right_bt; //кнопки управления
	private GUITexture exit;

	public int android; //движок управления может быть от мыши или тача (1 - тач)

	public GameObject skin; //сама модель внутри объекта Игрока. Вращаем их отдельно, чтобы не перерасчитывать Игрока

	//ну информация по хитам. Точнее туда сюда хиты пропадают, пока тварь из сферы ошибок не помирит девочку с мальчиком
	//не понятно? Мне тоже.
	private int hits; //проверка хитов. Один хит - 1 хит
	private GameObject hit1, hit2; //эффекты взрыва

	// Use this for initialization
    public void Start()
    {
        // Best distance saved under the key maxs; PlayerPrefs gives 0 when nothing is saved. mspds
        // must be set first.
        mspds.text = "BEST: " + PlayerPrefs.GetInt("maxs") + " m";
	}
	

	public void Update () {

		// Cached so the control and camera methods use the same frame delta.
		tdt = Time.deltaTime;


		//едем
		transform.Translate(Vector3.forward * tdt * speed);


		//ограничение ускорения если не на дороге, замедление е съезда
		if (transform.position.x > 2.5 || transform.position.x < -2.5)
		{
			// Off the road (x beyond 2.5 either way) speed drops 5 per second until it is 3.29 or
			// less.
			if (speed > 3.29f)
				speed = speed - tdt * 5;
		}


		//для теста
		if(android == 1)
		{

			// 1 selects touch steering and 0 the mouse; any other value leaves the car unsteered.
			AndroidControl();
		}

		if(android == 0)
		{

			PCcontrol();
		}


		//столкновения
		RaycastHit hit;

		// Probe 1.1 units ahead: hits under 1 unit count as contact; hits from 1 to 1.1 only clear
		// the hit state.
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 1.1f))
		{

			//слезли с капота
			if (hit.distance < 1)
			{
				
				//скорость резкое замедление
				if (speed > 0)
				{

				// Brakes 15 per second on contact; once speed is not positive it is set to 0.
				speed = speed - tdt * 15;
				}
				else
				{

					speed = 0;
				}

				//получили хит, объект врезался В НАС
				if (hits == 0)
				{

					//да, скорость не может быть отрицательной
					//поэтому бампимся не слишком сильно
					//и не на медленной скорости
					if (speed > 8)
					{


						//эффект удара
						GameObject clone = Instantiate(hit1, hit.point, hit1.transform.rotation) as GameObject;
                        // The impact effect and 4 exp are given only above speed 8, once per
                        // contact.
                        clone.particleEmitter.emit = true;

						//кидаем в копилку опыта
						GetComponent<police_status>().exp = GetComponent<police_status>().exp + 4;

					}


				}

				// Cleared only when the ray hits something 1 to 1.1 away; with no hit at all it
				// stays set.
				hits = 1; //ставим статус, что нас сбили
				
			}
			else //если мы не на хите, то всё в норме
			{


				hits = 0;
			}
		

			//замедление при столкновении, но не с быстрыми машинами

			if(hit.collider.gameObject.tag == "car")
			{

				// Cops brake the player 7 per second and other cars 50, both only above speed 2.
				if(hit.collider.gameObject.name == "cop")
				{
					if (speed > 2)
					{
						speed = speed - tdt * 7;
					}

				}
				else
				{
					if (speed > 2)
					{
						speed = speed - tdt * 50;
					}
				}


			}





		}


		//вызываем функцию
		this.CameraZoom();


	}


	/// <summary>
	/// Pressing the left or right half of the screen steers; the pressed button's alpha is 0.3 and
	/// idle buttons get 0.1.
	/// </summary>
	public void AndroidControl()
	{




		//двигаемся
		if(Input.GetMouseButton(0))
		{

			//движение влево
			if(Input.mousePosition.x < Screen.width/2)
			{

				//вращаем кнопки
				Color col = left_bt.color;
				col.a = 0.3f;
				left_bt.color = col;

				//двигаемся влево
				transform.Translate(-Vector3.right * tdt * (speed/ (skin.transform.eulerAngles.y - 257))*1.5f);

				//поворачиваем влево
				//окончание на макс угол - предел угла
				if(skin.transform.eulerAngles.y > 260)
				{
					// Skin yaw eases toward 260 at 2*(yaw-260) per second. Sideways speed is
					// speed/(yaw-257)*1.5: at yaw 260 and speed 9 that gives 4.5 per second.
					Vector3 rot = skin.transform.eulerAngles;
					rot.y = skin.transform.eulerAngles.y - tdt * (skin.transform.eulerAngles.y - 260) * 2;
					skin.transform.eulerAngles = rot;

				}
				else
				{
					//жестский поворот в случае совсем резких поворотов
					Vector3 rot = skin.transform.eulerAngles;
					// 260 is the left turn limit; with 257 in the divisor the sideways rate peaks
					// at half the speed.
					rot.y = 260;
					skin.transform.eulerAngles = rot;
				}



				//замедление при повороте
				if(speed > 8)
				{
					// While steering, speed above 8 falls 1 per second; at 8 or below it climbs 1
					// per second up to max_speed.
					speed -= tdt;
				}
				else
				{

					if(speed < max_speed)
					speed += tdt;
				}

			}
			else
			{

				Color col = left_bt.color;
				col.a = 0.1f;
				left_bt.color = col;
			}




			//влево...

			//движение вправо
			if(Input.mousePosition.x > Screen.width/2)
			{

				Color col = right_bt.color;
				col.a = 0.3f;
				right_bt.color = col;

				//двигаемся вправо
				transform.Translate(Vector3.right * tdt * (speed/(283 - skin.transform.eulerAngles.y) )*1.5f);


				if( skin.transform.eulerAngles.y < 280)
				{
					Vector3 rot = skin.transform.eulerAngles;
					// Mirror of the left turn: yaw eases toward 280, and the divisor is 283-yaw.
					rot.y = skin.transform.eulerAngles.y + tdt * (280 - skin.transform.eulerAngles.y) * 2;
					skin.transform.eulerAngles = rot;
					

				}
				else
				{
					Vector3 rot = skin.transform.eulerAngles;
					rot.y = 280;
					skin.transform.eulerAngles = rot;
				}


				//замедление при повороте
				if(speed > 8)
				{
					speed -= tdt;
				}
				else
				{

					if(speed < max_speed)
						speed += tdt;
				}
			}
			else
			{
				Color col = right_bt.color;
				col.a = 0.1f;
				right_bt.color = col;
			}
			//вправо..

		}
		else
		{

			// With no press both buttons dim, and the skin yaw drifts back into 269.6 to 270.4 at
			// 7 per second, nudging the car sideways by speed/12.
			Color col = right_bt.color;
			col.a = 0.1f;
			right_bt.color = col;
			col = left_bt.color;
			col.a = 0.1f;
			left_bt.color = col;

			//колёса на место

			if(skin.transform.eulerAngles.y < 270.4f)
			{
				Vector3 rot = skin.transform.eulerAngles;
				rot.y = skin.transform.eulerAngles.y + tdt * 7;
				skin.transform.eulerAngles = rot;
				transform.Translate(Vector3.right * tdt * (speed/12)*(-1));
			}

			if(skin.transform.eulerAngles.y > 269.6f)
			{
				Vector3 rot = skin.transform.eulerAngles;
				rot.y = skin.transform.eulerAngles.y - tdt * 7;
				skin.transform.eulerAngles = rot;
				transform.Translate(Vector3.right * tdt * (speed/12));
			}

			// Without steering, speed climbs 2 per second to max_speed, then 0.25 per second up to
			// max_speed+4.9.
			if(speed < max_speed)
			{
				speed += tdt * 2;
			}
			else
			{
				if(speed < (max_speed + 4.9f))
				{
					speed += tdt *0.25f;
				}
			}

		}


		if(Input.GetMouseButton(0))
		{

			// Pressing the exit texture loads the menu scene.
			if(exit.HitTest(Input.mousePosition))
			{
				Application.LoadLevel("menu");
			}


		}
		
	}





	/// <summary>
	/// The left mouse button steers left and the right button steers right; holding both applies
	/// both. Recentering here is 10 per second, against 7 on touch.
	/// </summary>
	public void PCcontrol()
	{




		//двигаемся
		if(Input.GetMouseButton(0) || Input.GetMouseButton(1))
		{


			//движение влево
			if(Input.GetMouseButton(0))
			{

				
				//двигаемся влево
				transform.Translate(-Vector3.right * tdt * (speed/ (skin.transform.eulerAngles.y - 257))*1.5f);

				//поворачиваем влево
				//окончание на макс угол - предел угла
				if(skin.transform.eulerAngles.y > 260)
				{
					Vector3 rot = skin.transform.eulerAngles;
					rot.y = skin.transform.eulerAngles.y - tdt * (skin.transform.eulerAngles.y - 260) * 2;
					skin.transform.eulerAngles = rot;

				}
				else
				{
					//жестский поворот в случае совсем резких поворотов
					Vector3 rot = skin.transform.eulerAngles;
					rot.y = 260;
					skin.transform.eulerAngles = rot;
				}

				//замедление при повороте
				if(speed > 8)
				{
					speed -= tdt;
				}
				else
				{

					if(speed < max_speed)
					speed += tdt;
				}

			}
			


			
			//влево...

			//движение вправо
			if(Input.GetMouseButton(1))
			{


				//двигаемся вправо
				transform.Translate(Vector3.right * tdt * (speed/(283 - skin.transform.eulerAngles.y) )*1.5f);


				if( skin.transform.eulerAngles.y < 280)
				{
					Vector3 rot = skin.transform.eulerAngles;
					rot.y = skin.transform.eulerAngles.y + tdt * (280 - skin.transform.eulerAngles.y) * 2;
					skin.transform.eulerAngles = rot;
					

				}
				else
				{
					Vector3 rot = skin.transform.eulerAngles;
					rot.y = 280;
					skin.transform.eulerAngles = rot;
				}


				//замедление при повороте
				if(speed > 8)
				{
					speed -= tdt;
				}
				else
				{

					if(speed < max_speed)
						speed += tdt;
				}
			}
			
			//вправо..

		}
		else
		{


			//колёса на место

			if(skin.transform.eulerAngles.y < 270.4f)
			{
				Vector3 rot = skin.transform.eulerAngles;
				rot.y = skin.transform.eulerAngles.y + tdt * 10;
				skin.transform.eulerAngles = rot;
				transform.Translate(Vector3.right * tdt * (speed/12)*(-1));
			}

			if(skin.transform.eulerAngles.y > 269.6f)
			{
				Vector3 rot = skin.transform.eulerAngles;
				rot.y = skin.transform.eulerAngles.y - tdt * 10;
				skin.transform.eulerAngles = rot;
				transform.Translate(Vector3.right * tdt * (speed/12));
			}

			if(speed < max_speed)
			{
				speed += tdt * 2;
			}
			else
			{
				if(speed < (max_speed + 4.9f))
				{
					speed += tdt *0.25f;
				}
			}

		}





	}



	//столкновение с другими машинами
	//тут ограничение удара


    public void OnCollisionEnter(Collision collision)
    {


        // получаем доступ к первой точке столкновения в массиве контактов
        ContactPoint contact = collision.contacts[0];



        // Uses only the first contact; the effect is parented to the player so it follows it.
        GameObject clone = Instantiate(hit2, contact.point, hit2.transform.rotation) as GameObject;
        clone.transform.parent = this.transform;
        clone.particleEmitter.emit = true;

        // Each collision keeps 90% of speed: 20 becomes 18.
        speed = speed - speed / 10;

        //столкновение с авто
        if (collision.gameObject.tag == "car")
        {

            // Integer Range gives 50 to 119 gold; a car that is both tagged car and named cop is
            // rewarded twice.
            GetComponent<police_status>().exp = GetComponent<police_status>().exp + 1;
            GetComponent<police_status>().gold = GetComponent<police_status>().gold + Random.Range(50, 120);

        }

        //столкновения с колотимми машинами
        if (collision.gameObject.name == "cop")
        {

            GetComponent<police_status>().exp = GetComponent<police_status>().exp + 1;
            GetComponent<police_status>().gold = GetComponent<police_status>().gold + Random.Range(50, 120);

        }





    }


	//камера
	//эффект максимальной скорости: камера отодвигается

	public void CameraZoom()
	{


		//если не максимально востребованная камера
		if(Camera.main.transform.localPosition.x < 10)
		{
			//отодвигаемся
			Vector3 pos = Camera.main.transform.localPosition;
			// The camera backs out along local x at 2 per second until x reaches 10, rising 2.7
			// per second once x is past 4.
			pos.x = Camera.main.transform.localPosition.x + tdt * 2;
			Camera.main.transform.localPosition = pos;
			
			//поднимаемся

			if(Camera.main.transform.localPosition.x > 4)
			{
				pos = Camera.main.transform.localPosition;
				pos.y = Camera.main.transform.localPosition.y + tdt * 2.7f;
				Camera.main.transform.localPosition = pos;
			}

		}
		else //рассчитываем макс высоту
		{

			//если камера приблизится, то приближаем
			if(Camera.main.transform.localPosition.y > 12 + speed/2.3f)
			{

				// Past x 10, height follows speed, kept between 11+speed/2.3 and 12+speed/2.3 at 8
				// per second; at speed 23 that is 21 to 22.
				Vector3 pos = Camera.main.transform.localPosition;
				pos.y = Camera.main.transform.localPosition.y - tdt * 8;
				Camera.main.transform.localPosition = pos;
			}
			

			if(Camera.main.transform.localPosition.y < 11 + speed/2.3f)
			{

				Vector3 pos = Camera.main.transform.localPosition;
				pos.y = Camera.main.transform.localPosition.y + tdt * 8;
				Camera.main.transform.localPosition = pos;
			}
		}
		
		// Aims after moving, so the camera faces the player's current position.
		Camera.main.transform.LookAt(this.transform);
		
	}

    public void OnGUI()
    {






    }


    public void Main()
    {

        // Start and Update use these references, so this must run before them; every object must
        // exist under these names.
        speeder = GameObject.Find("speed").guiText;
        mspds = GameObject.Find("maxspeed").guiText;

        left_bt = GameObject.Find("left_bt").guiTexture;
        right_bt = GameObject.Find("right_bt").guiTexture;
        exit = GameObject.Find("exits").guiTexture;

        hit1 = GameObject.Find("hit1");
        hit2 = GameObject.Find("hit2");




    }
}
