// Test helpers: a level prefab with the game's pieces, each built as its prefab would hold it (the
// children and fields that its code reads). Parts are parented under the registered prefab before
// their components are added, so that nothing wakes until the game instantiates the level.
using UnityEngine;

public class Level
{
    public readonly GameObject Root;

    public Level(string path = "Levels/Stage_01/Level_01")
    {
        Root = new GameObject(path);
        Host.RegisterAsset(path, Root);
    }

    /// <summary>The loaded level's copy of a part of this prefab.</summary>
    public static GameObject Loaded(string name)
    {
        return Info.LevelController.CURRENT_LEVEL_TRANSFORM.FindChild(name).gameObject;
    }

    public GameObject Part(string name, Vector3 position, GameObject parent = null)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = (parent ?? Root).transform;
        part.transform.localPosition = position;
        return part;
    }

    private MeshRenderer Skin(string name, GameObject parent)
    {
        MeshRenderer renderer = Part(name, Vector3.zero, parent).AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material { name = name };
        return renderer;
    }

    public GameObject Hippo(Vector3 position)
    {
        GameObject hippo = Part("Hippo", position);
        hippo.tag = "Hippo";
        MeshRenderer boy = Skin("HippoGay", hippo), girl = Skin("HippoGirl", hippo);
        Transform left = Part("EyeLeft", new Vector3(-0.134f, 0.35f, -0.54f), hippo).transform;
        Transform right = Part("EyeRight", new Vector3(0.134f, 0.35f, -0.54f), hippo).transform;
        hippo.AddComponent<Rigidbody>();
        hippo.AddComponent<Collider>();
        Hippo script = hippo.AddComponent<Hippo>();
        script.HippoGay = boy;
        script.HippoGirl = girl;
        script.eyeLeft = left;
        script.eyeRight = right;
        return hippo;
    }

    public GameObject Red(Vector3 position)
    {
        GameObject red = Part("RED", position);
        red.tag = "RED";
        GameObject standart = Skin("Standart", red).gameObject, blink = Skin("Blink", red).gameObject, happy = Skin("Happy", red).gameObject;
        happy.AddComponent<Animation>();
        red.AddComponent<Rigidbody>();
        red.AddComponent<Collider>();
        RED script = red.AddComponent<RED>();
        script.Standart = standart;
        script.Blink = blink;
        script.Happy = happy;
        return red;
    }

    public GameObject House(Vector3 position)
    {
        GameObject house = Part("House", position);
        house.tag = "House";
        house.AddComponent<Collider>();
        return house;
    }

    public GameObject Grass(HippoObjectType type, Vector3 position)
    {
        GameObject grass = Part("Grass", position);
        Skin("GrassPlane", grass);
        grass.AddComponent<Collider>();
        grass.AddComponent<Grass>().type = type;
        return grass;
    }

    public GameObject Wood(HippoObjectType type, Vector3 position)
    {
        GameObject wood = Part("Wood", position);
        wood.transform.localScale = new Vector3(2f, 0.5f, 1f);
        Skin("WoodPlane", wood);
        wood.AddComponent<Rigidbody>();
        wood.AddComponent<Collider>();
        wood.AddComponent<Wood>().type = type;
        return wood;
    }

    public GameObject Rock(HippoObjectType type, Vector3 position)
    {
        GameObject rock = Part("Rock", position);
        Skin("RockPlane", rock);
        rock.AddComponent<Collider>();
        rock.AddComponent<Rock>().type = type;
        return rock;
    }

    public GameObject Kernel(Vector3 position)
    {
        GameObject rope = Part("Rope", position + new Vector3(0f, 2f, 0f));
        GameObject kernel = Part("Kernel", position);
        Skin("KernelPlane", kernel);
        kernel.AddComponent<Rigidbody>();
        kernel.AddComponent<Collider>();
        Rope2D rope2D = rope.AddComponent<Rope2D>();
        rope2D.StartJoint = kernel.AddComponent<HingeJoint>();
        kernel.AddComponent<Kernel>().rope = rope2D;
        return kernel;
    }

    public GameObject Cage(Vector3 position)
    {
        GameObject cage = Part("Cage", position);
        GameObject empty = Skin("EmptyTexture", cage).gameObject, red = Skin("RedCacheTexture", cage).gameObject;
        cage.AddComponent<Collider>();
        Cage script = cage.AddComponent<Cage>();
        script.EmptyTexture = empty;
        script.RedCacheTexture = red;
        return cage;
    }

    public GameObject Bomb(Vector3 position, float timeToExplosion)
    {
        GameObject bomb = Part("Bomb", position);
        Transform fuse = Part("RopeParticle", new Vector3(0f, 0.63f, 0f), bomb).transform;
        Transform rope = Skin("RopePlane", bomb).transform;
        bomb.AddComponent<Collider>();
        Bomb script = bomb.AddComponent<Bomb>();
        script.RopeParticle = fuse;
        script.RopePlane = rope;
        script.TimeToExplosion = timeToExplosion;
        script.ExplosionPower = 100f;
        return bomb;
    }

    public GameObject Ice(Vector3 position, float breakSpeed)
    {
        GameObject ice = Part("Ice", position);
        Skin("SquaredIcePlane", ice);
        GameObject trigger = Part("IceTrigger", Vector3.zero, ice);
        ice.AddComponent<Collider>();
        Ice script = ice.AddComponent<Ice>();
        script.breakSpeed = breakSpeed;
        script.trigger = trigger.AddComponent<IceTrigger>();
        script.trigger.Ice = ice.GetComponent<Rigidbody>();
        return ice;
    }
}
