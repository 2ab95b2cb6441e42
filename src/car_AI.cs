using UnityEngine;

[System.Serializable]
public class car_AI : MonoBehaviour {
	//AI для машин на трассе

    private GameObject controller1;
	//проверка расстояний, и если авто игрока отдалилось от дальней границы, то авто удаляется
	//также есть RayCast
	//крч реакция на авто Игрока, выкинул медвожатого - улетел))

	//машина впереди
	public GameObject forward;

	//таймер работы рейкаста
	//так как физика это ресурсоемкое дело

	private float timer;

	//текущая скорость
	public float speed;
	//макс скорость
	public float max_speed;



	// Use this for initialization
	public void Start () {
	
		// The starting speed is kept as max_speed.
		max_speed = speed;
	}
	
	//проверка дальней границы
	public void Update () {

        // Cars more than 15 units behind the player on z destroy themselves.
        if (transform.position.z < controller1.transform.position.z - 15)
        {
            Destroy(gameObject);
        }



        //timer
        timer = timer - Time.deltaTime;


        //пуск раз в 0.3 секунды
        if (timer < 0)
		{
			// The ray starts at ground height, reaches 3 units forward, runs at most every 0.3 s
			// and reacts only to cars tagged car.
			RaycastHit hit;

			//проверяем только машины
			if (Physics.Raycast(new Vector3(transform.position.x, 0, transform.position.z), transform.TransformDirection(Vector3.forward), out hit, 3) && hit.collider.gameObject.tag == "car")
			{

				forward = hit.collider.gameObject;

				if(forward.name == "controller")
				{
					// Stops only when the player's z is below this car's.
					if(forward.transform.position.z < this.transform.position.z)
					{
						speed = 0;
					}


				}
				//если коп
				else if(forward.name == "cop")
				{
					if(forward.transform.position.z < this.transform.position.z)
					{
						speed = 0;
					}
				}
				else
				{
					// Any other car ahead must carry car_AI; this car takes on its speed.
					speed = forward.GetComponent<car_AI>().speed;
				}




			}
			


			timer = 0.3f;
		}

		//двигаемся

		transform.Translate(Vector3.forward * Time.deltaTime * speed);



	}


    public void Main()
    {
        // Update reads controller1, so this must run before the first Update.
        controller1 = GameObject.Find("controller");



    }



}
