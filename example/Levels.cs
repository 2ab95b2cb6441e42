// The start's two levels, built in code on the UnityEngine stand-in as Unity's scene files would hold them: the
// objects that the scripts find by name and the values that the inspector would give. No art: a box at most.
using UnityEngine;

/// <summary>
/// Builds the two levels as object trees in code and registers their builders with Host, which runs
/// one on each load after clearing the previous level's objects. Every object comes from Make,
/// which names, parents and places it; the other helpers add a tag, a box, an emitter, GUI parts or
/// a camera on top. Cop builds each police car and passes it to Host.Prefab, so the car leaves the
/// level and police_status's fields keep it. The android field is read during the game build, so it
/// must be set before that load.
/// </summary>
public static class Levels
{
    public static int android;

    public static void Register()
    {
        // Indexes follow registration order: with nothing registered before, menu is 0, the level
        // Program loads first, and game is 1.
        Host.Level("menu", Menu);
        Host.Level("game", Game);
    }

    static void Menu()
    {
        Texture("bg", 0, 0, 480, 320, 1, null);
        // Children are placed in the parent's frame, so play2 ends at world (0.4, 1.5, 0), above
        // the top edge that a y fraction of 1 marks, while buttons stays at y 1.
        GameObject buttons = Make("buttons", 0, 1, 0, null);
        Texture("play2", 0.4f, 0.5f, 96, 32, 0.5f, buttons);
        Texture("play1", 0.4f, 0.5f, 96, 32, 0.5f, buttons);
        Texture("exit2", 0.4f, 0.3f, 96, 32, 0.5f, buttons);
        Texture("exit1", 0.4f, 0.3f, 96, 32, 0.5f, buttons);
        Make("menu", 0, 0, 0, null).AddComponent<main_menu>();
        GameObject car = Make("car", 0, 0, 0, null);
        car.AddComponent<rotate_y>().speed = 30;
        car.AddComponent<CameraZoom>();
        MainCamera(Make("Main Camera", 0, 2, -6, null));
    }

    static void Game()
    {
        GameObject player = Car("controller", 0, 0, null);
        controller drive = player.AddComponent<controller>();
        drive.max_speed = 10;
        drive.android = android;
        drive.skin = Skin(player);
        police_status status = player.AddComponent<police_status>();
        status.cop1 = Cop(1);
        status.cop2 = Cop(2);
        player.AddComponent<noend>();
        player.AddComponent<car_resp>().resp_time_max = 4;

        for (int i = 1; i <= 5; i++)
            Texture("star" + i, i * 0.06f, 0.88f, 24, 24, 0.1f, null);
        Text("gold", 0.7f, 0.95f);
        Text("speed", 0.7f, 0.9f);
        Text("maxspeed", 0.7f, 0.85f);
        Texture("left_bt", 0.02f, 0.02f, 64, 64, 0.1f, null);
        Texture("right_bt", 0.84f, 0.02f, 64, 64, 0.1f, null);
        Texture("exits", 0.9f, 0.9f, 40, 24, 0.5f, null);
        Texture("defeat", 0, 0, 480, 320, 0, null);
        Effect("hit1", null);
        Effect("hit2", null);

        GameObject pivot = Make("CameraPivot", 0, 0, 0, player);
        // Yaw 90 turns the camera's local (2, 2, 0) into a world offset of (0, 2, -2) from the
        // player: 2 up and 2 behind along z.
        pivot.transform.eulerAngles = new Vector3(0, 90, 0);
        rotate_y turn = pivot.AddComponent<rotate_y>();
        turn.speed = 20;
        // Host starts and updates only enabled behaviours, so the pivot stays still until
        // something enables this.
        turn.enabled = false;
        MainCamera(Make("Main Camera", 2, 2, 0, pivot));

        // y 111 keeps the barricade off the road; Program reports it only while its y is below
        // 100.
        GameObject barricade = Make("auto_baricade", 0, 111, 0, null);
        auto_baricade1 parked = barricade.AddComponent<auto_baricade1>();
        parked.cop1 = Parked(-0.8f, barricade);
        parked.cop2 = Parked(0.8f, barricade);

        GameObject spikes = Make("shipi", 0, 111, 0, null);
        spikes.AddComponent<shipi1>();
        // As a trigger, this box gets OnTriggerEnter from Host and is never pushed back out of
        // what it overlaps.
        Collider box = spikes.AddComponent<Collider>();
        box.size = new Vector3(1.2f, 1, 0.6f);
        box.isTrigger = true;

        string[] traffic = { "car_02", "car_03", "car_04", "car_05", "car_08", "car_14" };
        for (int i = 0; i < traffic.Length; i++)
            Car(traffic[i], 50 + i * 2, 0, null).AddComponent<car_AI>().enabled = false;
        Make("scene1", 0, 0, 0, null);
        Make("scene2", 0, 0, 965, null);

        GameObject thief = Car("thief", 1, 25, null);
        thief.tag = "Untagged"; // traffic takes the speed of every "car" that it meets from its car_AI
        controller_thief run = thief.AddComponent<controller_thief>();
        run.max_speed = 9;
        run.max_hp = 100;
        run.skin = Skin(thief);
        run.smoke1 = Effect("smoke1", thief);
        run.smoke2 = Effect("smoke2", thief);
        run.smoke3 = Effect("smoke3", thief);
    }

    static GameObject Cop(int number)
    {
        GameObject cop = Car("cop", 0, 0, null);
        controller_cop chase = cop.AddComponent<controller_cop>();
        chase.cop_number = number;
        chase.speed = 10;
        chase.accelerate = 9;
        chase.agr = 3;
        chase.max_hp = 100;
        chase.skin = Skin(cop);
        chase.smoke1 = Effect("smoke1", cop);
        chase.smoke2 = Effect("smoke2", cop);
        chase.smoke3 = Effect("smoke3", cop);
        Make("light", 0, 0.6f, 0, cop).AddComponent<rotate_z>().speed = 0.5f;
        // Taking the car out also takes its skin, smoke and light children, as Remove follows the
        // transform's children.
        return Host.Prefab(cop);
    }

    // a police car of the barricade, across the road; traffic that meets it takes its speed, 0
    static GameObject Parked(float x, GameObject barricade)
    {
        GameObject car = Car("police car", x, 0, barricade);
        car.GetComponent<Collider>().size = new Vector3(1.6f, 1, 0.9f);
        car.AddComponent<car_AI>().enabled = false;
        return car;
    }

    static GameObject Make(string name, float x, float y, float z, GameObject parent)
    {
        GameObject o = new GameObject(name);
        // Object's bool conversion makes a null or destroyed parent leave the object at the root;
        // otherwise x, y, z below are in the parent's frame.
        if (parent)
            o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static GameObject Car(string name, float x, float z, GameObject parent)
    {
        GameObject car = Make(name, x, 0, z, parent);
        car.tag = "car";
        car.AddComponent<Collider>().size = new Vector3(0.9f, 1, 1.2f);
        return car;
    }

    // the model inside a car, turned apart from it
    static GameObject Skin(GameObject car)
    {
        GameObject skin = Make("skin", 0, 0, 0, car);
        // This sets the world rotation; the car is still unturned here, so it is also the skin's
        // local yaw.
        skin.transform.eulerAngles = new Vector3(0, 270, 0);
        return skin;
    }

    static GameObject Effect(string name, GameObject parent)
    {
        GameObject effect = Make(name, 0, 0.5f, 0, parent);
        effect.AddComponent<ParticleEmitter>();
        return effect;
    }

    static void MainCamera(GameObject o)
    {
        o.tag = "MainCamera";
        o.AddComponent<Camera>();
    }

    // laid out for 480×320: GUI_fix_resolution scales it to the screen
    static void Texture(string name, float x, float y, float width, float height, float alpha, GameObject parent)
    {
        GUITexture texture = Make(name, x, y, 0, parent).AddComponent<GUITexture>();
        // The zero offset puts the texture's bottom-left corner at its position's fraction of the
        // screen, sized width by height pixels.
        texture.pixelInset = new Rect(0, 0, width, height);
        texture.color = new Color(1, 1, 1, alpha);
        texture.gameObject.AddComponent<GUI_fix_resolution>();
    }

    static void Text(string name, float x, float y)
    {
        GameObject o = Make(name, x, y, 0, null);
        o.AddComponent<GUIText>();
        o.AddComponent<GUI_fix_resolution>().text_height = 16;
    }
}
