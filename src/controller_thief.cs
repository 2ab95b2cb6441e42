/*
 * Drives a fleeing car with the same frame loop as the pursuing cop, minus the chase and capture
 * logic. Update moves it forward and has Ray_pivots fill the ray fields on every frame. The ray
 * results set act and action, Effects handles damage near the player, and PCcontrol applies the
 * steering. Nothing matches its speed to the player's; speed changes only through edge slowdown,
 * obstacle braking, steering bleed, impacts and recovery toward max_speed. Main must run first to
 * cache controller1, hit1 and hit2.
 */
using UnityEngine;

[System.Serializable]
public class controller_thief : MonoBehaviour
{
    public float speed; // текущая скорость
    public float max_speed;
    public float accelerate; // так называемое ускорение
    public float agr; // агресивность
    public int cop_number; // номер полицейского указывается для каждого отдельно, иначе при его уничтожении количество всех полицейских будет 0

    public float max_hp; // сколько у машины хп максимально
    public float hp; // сколько у машины хп сейчас
    float tdt;
    float agr_time;
    float agr_wait;

    GUITexture defeat;
    GameObject controller1;
    int act;
    int action;
    /// <summary>
    /// 0 means clear and 1 a "car"-tagged hit within 5 units; a hit without that tag leaves the
    /// previous value.
    /// </summary>
    int left_ray;
    int right_ray;
    public RaycastHit hit;
    RaycastHit left_hit;
    public GameObject skin;
    public GameObject smoke1;
    public GameObject smoke2;
    public GameObject smoke3;
    int hits = 0;
    GameObject hit1;
    GameObject hit2;
    float timer;

    public virtual void Start()
    {
        hp = max_hp;
    }

    public virtual void Update()
    {
        tdt = Time.deltaTime;
        timer -= tdt;

        transform.Translate(Vector3.forward * tdt * speed);
        // Off-road slowdown of 10 per second, never below 3.29.
        if (transform.position.x > 2.5f || transform.position.x < -2.5f)
            if (speed > 3.29f)
                speed -= tdt * 10;

        Ray_pivots();
        // A left block brakes 5*(2.8-distance) per second and steers toward +x; a right block
        // brakes twice that and steers toward -x.
        if (left_ray == 1)
        {
            act = 1;
            action = 1;
            if (left_hit.distance < 2.8f && speed > 1 && speed > 0)
                speed -= tdt * 5 * (2.8f - left_hit.distance);
        }
        if (right_ray == 1)
        {
            act = -1;
            action = 1;
            if (hit.distance < 2.8f && speed > 1 && speed > 0)
                speed -= tdt * 5 * ((2.8f - hit.distance) * 2);
        }
        // Both blocked with no swerve running: x above 1.7 picks -x, and x between -3 and 1.7
        // picks +x.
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

        // Pulls an idle car back once it drifts past 2 on either side.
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

        // Effects may push speed negative, so the clamp comes before PCcontrol.
        Effects();
        if (speed < 0)
            speed = 0;
        PCcontrol();
    }

    public virtual void PCcontrol()
    {
        if (action == 1)
        {
            if (act == -1)
            {
                // The factor here is 5 instead of the cop's 1.4: at speed 12 and yaw 260 the slide
                // is 12/3*5 = 20 units/s.
                transform.Translate(-Vector3.right * tdt * (speed / (skin.transform.eulerAngles.y - 257)) * 5);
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
                if (speed > 8)
                    speed -= tdt;
            }
            if (act == 1)
            {
                transform.Translate(Vector3.right * tdt * (speed / (283 - skin.transform.eulerAngles.y)) * 5);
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
            // Recovers 3 speed per second toward max_speed only when not steering.
            if (speed < max_speed)
                speed += tdt * 3;
        }
    }

    public virtual void Ray_pivots()
    {
        // Runs every frame with no timer gate.
        if (Physics.Raycast(new Vector3(transform.position.x - 0.44f, 0, transform.position.z), transform.TransformDirection(Vector3.forward), out left_hit, 5))
        {
            if (left_hit.collider.gameObject.tag == "car")
               left_ray = 1;
        }
        else
            left_ray = 0;

        RaycastHit hitwarn;
        // A first contact within 1 unit above speed 7.5 costs 30 hp and spawns a hit1 clone;
        // unlike the cop, no speed is lost.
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
        }
        else
            hits = 0;

        if (Physics.Raycast(new Vector3(transform.position.x + 0.44f, 0, transform.position.z), transform.TransformDirection(Vector3.forward), out hit, 5))
        {
            if (hit.collider.gameObject.tag == "car")
                right_ray = 1;
        }
        else
            right_ray = 0;
    }

    public virtual void Effects()
    {
        // Damage effects only run within 6 units of the player. Below 0 hp the car slows 12 per
        // second and is destroyed after 10 s, and the hp of -1000 pays the police_status reward
        // only once.
        if (Vector3.Distance(controller1.transform.position, transform.position) < 6)
        {
            if (hp < max_hp * 0.35f)
                smoke1.particleEmitter.emit = true;
            if (hp < max_hp * 0.15f)
                smoke2.particleEmitter.emit = true;
            if (hp < 0)
            {
                accelerate -= tdt * 12;
                speed -= tdt * 12;
                max_speed -= tdt * 12;
                Destroy(gameObject, 10);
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
        // Each contact costs 10 hp and 10 percent of speed, and spawns a hit2 clone on the car.
        ContactPoint contact = collision.contacts[0];
        hp -= 10;
        GameObject clone = (GameObject)Instantiate(hit2, contact.point, hit2.transform.rotation);
        clone.transform.parent = transform;
        clone.particleEmitter.emit = true;
        speed -= speed / 10;
    }

    public virtual void Main()
    {
        agr_wait = Random.Range(-10, -1);
        agr_time = Random.Range(0.3f, 3);

        defeat = GameObject.Find("defeat").guiTexture;
        controller1 = GameObject.Find("controller");
        hit1 = GameObject.Find("hit1");
        hit2 = GameObject.Find("hit2");
        timer = Random.Range(0, 0.2f);
    }
}
