/*
 * Drives one pursuing police car each frame. Update moves it forward, has Ray_pivots sample three
 * forward rays into shared fields, and turns those results into a steering choice held in act and
 * action. It then sets speed from the gap to the player car found as "controller" and runs Effects
 * for damage. PCcontrol runs last and applies the sideways slide and skin yaw for the choice made
 * this frame. Main must run before Update, because Update reads the controller1, defeat, hit1,
 * hit2 and cameraPivot objects it caches.
 */
using UnityEngine;

[System.Serializable]
public class controller_cop : MonoBehaviour
{
    public float speed; // текущая скорость
    public float max_speed;
    public float accelerate; // так называемое ускорение
    public float agr; // агресивность
    public int cop_number; // номер полицейского указывается для каждого отдельно, иначе при его уничтожении количество всех полицейских будет 0
   
    /// <summary>
    /// Only checked for 0 when the defeat sequence starts; any other value skips the alpha, camera
    /// and score changes but still halts the player car.
    /// </summary>
    public int menu;
   
    public float max_hp; // сколько у машины хп максимально
    public float hp; // сколько у машины хп сейчас
    float posz;
    /// <summary>
    /// Capture countdown in seconds; it is reloaded to 2.8 only while the cop is more than 1.5
    /// behind the player, so time spent close adds up instead of restarting.
    /// </summary>
    float timers;
    float tdt;
    /// <summary>
    /// agr_time counts down every frame, and while it is positive the cop may swerve toward the
    /// player; once it drops below the negative agr_wait both are rerolled.
    /// </summary>
    float agr_time;
    float agr_wait;

    GUITexture defeat;
    GameObject controller1;
    /// <summary>
    /// act is the steering direction, -1 toward -x and 1 toward +x; it only takes effect while
    /// action is 1, and action 0 makes PCcontrol recentre.
    /// </summary>
    int act;
    int action;
    /// <summary>
    /// Ray states: 0 clear, 1 blocked, 2 while passing the player on the outer side; right_ray is
    /// also set to 3 while the player is slower than 6.
    /// </summary>
    int left_ray;
    int right_ray;
    public RaycastHit hit;
    RaycastHit left_hit;
    public GameObject skin; // скин полицейской машины
    public GameObject smoke1;
    public GameObject smoke2;
    public GameObject smoke3;
    /// <summary>
    /// Latch for the short centre ray, so impact damage is taken once per contact instead of on
    /// every sample.
    /// </summary>
    int hits = 0;
    GameObject hit1;
    GameObject hit2;
    GameObject cameraPivot;
    /// <summary>
    /// Counts down to the next ray sample in Ray_pivots.
    /// </summary>
    float timer; // не обращать внимания - технические переменные

    public virtual void Start()
    {
        hp = max_hp;
    }

    public virtual void Update()
    {
        tdt = Time.deltaTime;
        timer -= tdt;
        agr_time-=tdt;
        // With agr 5 the new agr_wait lands between -5 and -1 and agr_time between 0.8 and 3; with
        // 2 and -3, agr_time stays positive for about 2 s, then spends about 3 s below zero before
        // the next reroll.
        if (agr_time < agr_wait)
        {
            agr_wait = Random.Range(agr*-1,-1);
            agr_time = Random.Range(0.8f,3f);
        }
        
        transform.Translate(Vector3.forward*tdt*speed);
        // Beyond 2.5 on either side the car loses 10 speed per second, but never below 3.29.
        if (transform.position.x>2.5f||transform.position.x<-2.5f)
            if (speed > 3.29f)
                speed -= tdt * 10;

        Ray_pivots();
        // A blocked left ray steers toward +x and brakes harder the closer the hit: at distance
        // 1.8 speed drops by 5 per second.
        if (left_ray == 1)
        {
            act = 1;
            action = 1;
            if (left_hit.distance < 2.8f && speed > 1 && speed > 0)
                speed -= tdt*5*(2.8f-left_hit.distance);
        }
        if (right_ray == 1)
        {
            act = -1;
            action = 1;
            // The right side brakes twice as hard: at distance 1.8 speed drops by 10 per second.
            if (hit.distance < 2.8f && speed > 1 && speed > 0)
                speed -= tdt * 5 * ((2.8f - hit.distance)*2);
        }
        // When both rays are blocked and no swerve is running, x above 1.7 picks -x and x between
        // -3 and 1.7 picks +x; when both are clear the car goes back to recentring.
        if (left_ray == 1 && right_ray == 1)
        {
            if (action == 0)
            {
                if (transform.position.x > 1.7f)
                    act = -1;
                if (transform.position.x < 1.7f)
                    if (transform.position.x > -3)
                        act = 1;
                action = 1;
            }
        }
        else if (left_ray == 0 && right_ray == 0)
            action = 0;

        // Pulls an idle car back toward the middle once it drifts past 2 on either side.
        if (transform.position.x < -2 && action == 0)
        {
            act = 1;
            action = 1;
        }
        if (transform.position.x > 2 && action == 0)
        {
            act = -1;
            action = 1;
        }

        // Behind or less than 1.5 ahead: the cap grows with the gap, so accelerate 10 and a player
        // 9 ahead give max_speed 13, and speed is clamped to 14.
        if (controller1.transform.position.z+1.5f > transform.position.z)
        {
            max_speed = accelerate + (controller1.transform.position.z - transform.position.z) / 3;
            if (speed > max_speed + 1)
                speed = max_speed+1;
        }
        else
        {
            // More than 1.5 ahead, the cop copies the player's speed with a random offset of up to
            // 1.5; more than 2.5 ahead it also sheds 6 per second.
            max_speed = controller1.GetComponent<controller>().max_speed;
            speed = controller1.GetComponent<controller>().speed+Random.Range(-1.5f,1.5f);
            if (controller1.transform.position.z+2.5f < transform.position.z)
                speed -= tdt * 6;
            // During the aggressive window an idle cop swerves toward the player's x and brakes
            // 4.5 per second.
            if (agr_time > 0)
            {
                if (transform.position.x < controller1.transform.position.x)
                {
                    if (action == 0)
                    {
                        act = 1;
                        action = 1;
                        speed -= tdt * 4.5f;
                    }
                }
                else
                {
                    if (action == 0)
                    {
                        act = -1;
                        action = 1;
                        speed -= tdt * 4.5f;
                    }
                }
            }
        }

        // Capture needs the cop no more than 1.5 behind, within 4 units and the player slower than
        // 3.
        if (controller1.transform.position.z-1.5f < transform.position.z)
        {
            if (Vector3.Distance(controller1.transform.position, transform.position) < 4 && controller1.GetComponent<controller>().speed < 3)
            {
                timers-=tdt;
                if (timers < 0)
                {
                    // The zero alpha gate lets only the first capture start the defeat fade, the
                    // camera spin, disabling police_status and the score save.
                    if (defeat.color.a == 0 && menu == 0)
                    {
                        Color c = defeat.color;
                        c.a = 0.05f;
                        defeat.color = c;
                        cameraPivot.GetComponent<rotate_y>().enabled = true;
                        controller1.GetComponent<police_status>().enabled = false;

                        // A z of 250.7 floors to 250 and stores 1000 under "maxs" if that beats
                        // the saved value.
                        if (PlayerPrefs.GetInt("maxs") < Mathf.Floor(transform.position.z) * 4)
                            PlayerPrefs.SetInt("maxs", (int)(Mathf.Floor(transform.position.z) * 4));
                    }
                   
                    // On every frame after the countdown expires, the player car is held at
                    // max_speed 0 and coasts down at 1.5 per second until it is snapped to 0 below
                    // 0.1.
                    controller1.GetComponent<controller>().max_speed = 0;
                    if (controller1.GetComponent<controller>().speed > 0.1f)
                        controller1.GetComponent<controller>().speed = controller1.GetComponent<controller>().speed - Time.deltaTime * 1.5f;
                    else
                        controller1.GetComponent<controller>().speed = 0;
                }
            }
        }
        else
            timers = 2.8f;
        // Alpha rises 0.04 per second from 0.05, so one cop needs about 24 s to pass 1; every cop
        // runs this, so several cops speed it up, and past 1 a left mouse press reloads the
        // current level.
        if (defeat.color.a > 0)
        {
            if (defeat.color.a > 1)
            {
                if (Input.GetMouseButton(0))
                    Application.LoadLevel (Application.loadedLevel);
            }
            else
            {
                float a = defeat.color.a + tdt * 0.04f;
                Color b = defeat.color;
                b.a = a;
                defeat.color = b;
            }
        }   

        Effects();
        // Clamping before PCcontrol keeps the sideways slide from reversing direction on a
        // negative speed.
        if(speed < 0)
            speed = 0;
        PCcontrol();
    }

    /// <summary>
    /// Applies the steering state; the code treats skin yaw 270 as straight, 260 as a full left
    /// turn and 280 as a full right turn.
    /// </summary>
    public virtual void PCcontrol()
    {
        if (action == 1)
        {
            if (act == -1)
            {
                // The sideways rate is speed divided by the yaw's distance from 257: at speed 12
                // and yaw 270 that is 12/13*1.4, about 1.3 units/s, rising to 12/3*1.4 = 5.6 once
                // the yaw settles at 260.
                transform.Translate(-Vector3.right * tdt * (speed / (skin.transform.eulerAngles.y - 257)) * 1.4f);
                if (skin.transform.eulerAngles.y > 260)
                {
                    float a = skin.transform.eulerAngles.y - tdt * (skin.transform.eulerAngles.y - 260) * 2.2f;
                    Vector3 b = skin.transform.eulerAngles;
                    b.y = a;
                    skin.transform.eulerAngles = b;
                }
                else
                {
                    Vector3 b = skin.transform.eulerAngles;
                    b.y = 260;
                    skin.transform.eulerAngles = b;
                }
                // Steering above speed 8 bleeds 1 speed per second.
                if (speed > 8)
                    speed -= tdt;
            }
            if (act == 1)
            {
                // Mirror of the left turn: the divisor is 283 minus yaw, and the yaw eases toward
                // 280 and is clamped there.
                transform.Translate(Vector3.right * tdt * (speed / (283 - skin.transform.eulerAngles.y)) * 1.4f);
                if (skin.transform.eulerAngles.y < 280)
                {
                    float a = skin.transform.eulerAngles.y + tdt * (280 - skin.transform.eulerAngles.y) * 2.2f;
                    Vector3 b = skin.transform.eulerAngles;
                    b.y = a;
                    skin.transform.eulerAngles = b;
                }
                else
                {
                    Vector3 b = skin.transform.eulerAngles;
                    b.y = 280;
                    skin.transform.eulerAngles = b;
                }
                if (speed > 8)
                    speed -= tdt;
            }
        }
        else
        {
            // Recentring turns the yaw 10 degrees per second toward 270 and slides speed/12
            // sideways; inside 269.6 to 270.4 both branches run and their moves cancel.
            if (skin.transform.eulerAngles.y < 270.4f)
            {
                float a = skin.transform.eulerAngles.y + tdt * 10;
                Vector3 b = skin.transform.eulerAngles;
                b.y = a;
                skin.transform.eulerAngles = b;
                transform.Translate(Vector3.right * tdt * (speed / 12) * (-1));
            }
            if (skin.transform.eulerAngles.y > 269.6f)
            {
                float a = skin.transform.eulerAngles.y - tdt * 10;
                Vector3 b = skin.transform.eulerAngles;
                b.y = a;
                skin.transform.eulerAngles = b;
                transform.Translate(Vector3.right * tdt * (speed / 12));
            }
            // Speed only regains 3 per second toward max_speed while the car is not steering.
            if (speed < max_speed)
                speed += tdt * 3;
        }
    }
    
    public virtual void Ray_pivots()
    {
        // Gated by timer, so rays are sampled about every 0.15 s; Main's random start staggers
        // cops.
        if (timer < 0)
        {
            // Each else pairs with the nearest if. A close player car (under 3.3) gives state 2
            // and a -x swerve when x is above 1.5, keeps swerving if the state was already 2, and
            // otherwise gives 1. A farther player gives 0, any other "car" gives 1, and a hit
            // without that tag leaves the state unchanged.
            if (Physics.Raycast(new Vector3(transform.position.x - 0.44f, 0, transform.position.z), transform.TransformDirection(Vector3.forward), out left_hit, 5))
            {
                if (left_hit.collider.gameObject.tag == "car")
                    if (left_hit.collider.gameObject.name == "controller")
                        if (left_hit.distance < 3.3f)
                            if (transform.position.x > 1.5f)
                            {
                                act = -1;
                                action = 1;
                                left_ray = 2;
                            }
                        else
                            if (left_ray == 2)
                            {
                                act = -1;
                                action = 1;
                            }
                        else
                            left_ray = 1;
                    else
                        left_ray = 0;
                    else
                        left_ray = 1;
            }
            else
                left_ray = 0;

            RaycastHit hitwarn;
            // The centre ray reaches only 1 unit ahead: a first contact above speed 7.5 costs 30
            // hp and spawns a hit1 clone, and any obstacle not named "controller" takes a third of
            // the speed on each sample.
            if (Physics.Raycast(new Vector3(transform.position.x, 0, transform.position.z), transform.TransformDirection(Vector3.forward), out hitwarn, 1))
            {
                if (hits == 0)
                    if (speed > 7.5f)
                    {
                        GameObject clone = (GameObject)Instantiate(hit1, hitwarn.point, hit1.transform.rotation);
                        clone.particleEmitter.emit = true;
                        hp -= 30;
                    }
                hits = 1;
                if (hitwarn.collider.gameObject.name == "controller")
                {
                }
                else
                    speed -= speed/3;
            }
            else
                hits = 0;

            // Same rules mirrored for the right ray, with the swerve toward +x when x is below
            // -1.5.
            if (Physics.Raycast(new Vector3(transform.position.x + 0.44f, 0, transform.position.z), transform.TransformDirection(Vector3.forward), out hit, 5))
            {
                if (hit.collider.gameObject.tag == "car")
                    if (hit.collider.gameObject.name == "controller")
                        if (hit.distance < 3.3f)
                            if (transform.position.x < -1.5f)
                            {
                                act = 1;
                                action = 1;
                                right_ray = 2;
                            }
                        else
                            if (right_ray == 2)
                            {
                                act = 1;
                                action = 1;
                            }
                        else
                            right_ray = 1;
                    else
                        right_ray = 0;
                    else
                        right_ray = 1;
            }
            else
                right_ray = 0;

            timer = 0.15f;


            // While the player is slower than 6, the cop steers toward the player's x; right_ray 3
            // matches neither 0 nor 1, so Update neither resets action nor brakes for it.
            if (controller1.GetComponent<controller>().speed<6)
                if (transform.position.x < controller1.transform.position.x)
                {
                    act = 1;
                    action = 1;
                    right_ray = 3;
                }
                else
                {
                    act = -1;
                    action = 1;
                    right_ray = 3;
                }
        }
    }

    /// <summary>
    /// Damage effects only run within 6 units of the player. With max_hp 100, smoke1 starts below
    /// 35 hp and smoke2 below 15.
    /// </summary>
    public virtual void Effects()
    {
        if (Vector3.Distance(controller1.transform.position, transform.position) < 6)
        {
            if (hp < max_hp*0.35f)
                 smoke1.particleEmitter.emit = true;
            if (hp < max_hp*0.15f)
                 smoke2.particleEmitter.emit = true;
            // Below 0 hp the car decelerates 12 per second and is scheduled for destruction in 10
            // s.
            if (hp < 0)
            {
                accelerate -= tdt * 12;
                speed -= tdt * 12;
                max_speed -= tdt * 12;
                Destroy(gameObject, 10);
                // Setting hp to -1000 makes the reward run once: 25 exp, 400 to 599 gold, and one
                // off the counter picked by cop_number.
                if (hp < 0 && hp > -200)
                {
                    hp = -1000;
                    controller1.GetComponent<police_status>().exp = controller1.GetComponent<police_status>().exp + 25;
                    controller1.GetComponent<police_status>().gold = controller1.GetComponent<police_status>().gold + Random.Range(400, 600);
                    if (cop_number == 1)
                        controller1.GetComponent<police_status>().cop1c--;
                    if (cop_number == 2)
                        controller1.GetComponent<police_status>().cop2c--;
                }
                if (smoke3)
                    smoke3.particleEmitter.emit = true;
            }
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Each contact costs 10 hp and 10 percent of speed, so 10 becomes 9, and spawns a hit2
        // clone at the first contact point, parented to the car.
        ContactPoint contact = collision.contacts[0];
        hp-=10;
        GameObject clone = (GameObject)Instantiate(hit2, contact.point, hit2.transform.rotation);
        clone.transform.parent = transform;
        clone.particleEmitter.emit = true;
        speed -= speed / 10;
    }

    public virtual void Main()
    {
        // The integer overload gives agr_wait from -10 to -2 for the first cycle.
        agr_wait = Random.Range(-10,-1);
        agr_time = Random.Range(0.3f,3);

        defeat = GameObject.Find("defeat").guiTexture;
        controller1 = GameObject.Find("controller");
        hit1 = GameObject.Find("hit1");
        hit2 = GameObject.Find("hit2");
        cameraPivot = GameObject.Find("CameraPivot");
        timer = Random.Range(0,0.2f);
    }
}
