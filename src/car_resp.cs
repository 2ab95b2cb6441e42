/*
 * Spawns traffic ahead of this object on a random timer, cycling through six template cars found
 * by name. Main must run first: it seeds the timer, fills the template fields and sets the counter
 * to 1. Each time the timer drops below zero, Update asks CURRENT_CAR for the next template,
 * clones it at a random x, enables its car_AI with a random speed and restarts the timer.
 */
using UnityEngine;

[System.Serializable]
public class car_resp : MonoBehaviour {

	
	// Update is called once per frame


	//максимальное время до автоспавна
	public float resp_time_max;
	//текущее время до автоспавна
	private float resp_time;


	//Список Машин
	private GameObject car_02;
	private GameObject car_03;
	private GameObject car_04;
	private GameObject car_05;
	private GameObject car_08;
	private GameObject car_14;

	//номер машины в списке
	private int count_max;
	private int count;

	//машина для автоспавна
	private GameObject cur_car;





    public void Update()
    {
        resp_time = resp_time - Time.deltaTime;

        //если время больше нуля, та всё
        if (resp_time < 0)
        {

            //определение машины для автоспавна
            CURRENT_CAR();

            GameObject A = null;
            float A1,
                  B1;
            //выбор позиции спавна
            A1 = Random.Range(-1, 1);
            if (A1 >= 0)
            {
                B1 = Random.Range(0.25f, 2.5f);
            }
            else
            {
                B1 = Random.Range(-2.5f, -0.25f);
            }
            if (B1 >= 0)
            {
                // Positive-x cars spawn 35 units ahead and are turned 180 degrees in yaw, while
                // negative-x cars spawn 30 ahead with the template's rotation.
                A = Instantiate(cur_car, new Vector3(B1, 0, transform.position.z + 35), cur_car.transform.rotation) as GameObject;
                A.GetComponent<car_AI>().enabled = true;

                // With the int overload, speed is 3 or 4.
                A.GetComponent<car_AI>().speed = Random.Range(3, 5);


                Vector3 rot = A.transform.eulerAngles;
                rot.y = A.transform.eulerAngles.y + 180;
                A.transform.eulerAngles = rot;
            }
            else
            {
                A = Instantiate(cur_car, new Vector3(B1, 0, transform.position.z + 30), cur_car.transform.rotation) as GameObject;
                A.GetComponent<car_AI>().enabled = true;

                A.GetComponent<car_AI>().speed = Random.Range(3, 5);
            }


            //снова устанавливаем таймер
            resp_time = Random.Range(0.3f, resp_time_max);
        }
    }

	//обработчик машин
	public void CURRENT_CAR()
	{
		
		// A count of 1 to 6 picks car_02 to car_14 in order. After 6 the count climbs to 7,
		// exceeds count_max and wraps back to 1.
		if(count == 1)
		{
			cur_car = car_02;
		}

		if(count == 2)
		{
			cur_car = car_03;
		}

		if(count == 3)
		{
			cur_car = car_04;
		}

		if(count == 4)
		{
			cur_car = car_05;
		}

		if(count == 5)
		{
			cur_car = car_08;
		}

		if(count == 6)
		{
			cur_car = car_14;
		}

		count = count + 1;

		//вертаемся к первой
		if(count > count_max)
		{
			 count = 1;
		}


	}







    public void Main()
    {

        //определение Таймера
        resp_time = Random.Range(0.3f, resp_time_max);




        car_02 = GameObject.Find("car_02");
        car_03 = GameObject.Find("car_03");
        car_04 = GameObject.Find("car_04");
        car_05 = GameObject.Find("car_05");
        car_08 = GameObject.Find("car_08");
        car_14 = GameObject.Find("car_14");

        count_max = 6;
        count = 1;

    }





}
