// Test helpers: a level prefab with the game's pieces, each built as its prefab would hold it (the
// children and fields that its code reads). Parts are parented under the registered prefab before
// their components are added, so that nothing wakes until the game instantiates the level.
using UnityEngine;

/// <summary>
/// Builds a level prefab for tests: the constructor registers an empty root under a resource path,
/// and each builder adds one of the game's pieces beneath it, setting the child objects and script
/// fields that piece's code reads. Every builder creates its objects through Part, which parents
/// them before any component is added. After the game has instantiated the level, Loaded finds a
/// piece's copy under the current level transform, and Hit makes a collision with such a copy.
/// Piece picks a builder by name for tests that run over several kinds.
/// </summary>
public class Level
{
    /// <summary>
    /// The registered prefab object; every part built without an explicit parent hangs directly
    /// under it.
    /// </summary>
    public readonly GameObject Root;

    public Level(string path = "Levels/Stage_01/Level_01")
    {
        // The root is named after the path it is registered under, so a test that needs another
        // level passes that level's path.
        Root = new GameObject(path);
        Host.RegisterAsset(path, Root);
    }

    /// <summary>A contact with the other piece, at its place, as the player delivers it.</summary>
    public static Collision Hit(GameObject other, Vector3 normal)
    {
        // The contact sits at the other object's world position at the time of the call, and the
        // normal is used as given; the collider is whatever GetComponent returns from that object.
        return new Collision(other.GetComponent<Collider>(), new ContactPoint(other.transform.position, normal));
    }

    /// <summary>The loaded level's copy of a part of this prefab.</summary>
    public static GameObject Loaded(string name)
    {
        // Works only once the level has been instantiated, since it reads the controller's current
        // level transform; lookup is by the name Part gave, so two pieces of one kind, such as two
        // Rocks, share the name "Rock".
        return Info.LevelController.CURRENT_LEVEL_TRANSFORM.FindChild(name).gameObject;
    }

    public GameObject Part(string name, Vector3 position, GameObject parent = null)
    {
        GameObject part = new GameObject(name);
        // A null parent means the level root; the position is local to the parent, so Hippo's
        // EyeLeft at (-0.134, 0.35, -0.54) is relative to the hippo.
        part.transform.parent = (parent ?? Root).transform;
        part.transform.localPosition = position;
        return part;
    }

    private MeshRenderer Skin(string name, GameObject parent)
    {
        // Each skin is a child of the given name whose new material carries the same name, so
        // skins can be told apart by material name as well as by object name.
        MeshRenderer renderer = Part(name, Vector3.zero, parent).AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material { name = name };
        return renderer;
    }

    public GameObject Hippo(Vector3 position)
    {
        GameObject hippo = Part("Hippo", position);
        hippo.tag = "Hippo";
        MeshRenderer boy = Skin("HippoGay", hippo), girl = Skin("HippoGirl", hippo);
        // The two eyes mirror each other across x at -0.134 and 0.134, at the same height and
        // depth.
        Transform left = Part("EyeLeft", new Vector3(-0.134f, 0.35f, -0.54f), hippo).transform;
        Transform right = Part("EyeRight", new Vector3(0.134f, 0.35f, -0.54f), hippo).transform;
        // The body and collider go on before the Hippo script, so both are on the object when the
        // script is added.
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
        // The three faces are sibling children of RED; only the Happy one gets an Animation.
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
        // The kind is set right after the script is added; as the object sits under the unwoken
        // prefab, the value is in place before the script wakes.
        grass.AddComponent<Grass>().type = type;
        return grass;
    }

    public GameObject Wood(HippoObjectType type, Vector3 position)
    {
        GameObject wood = Part("Wood", position);
        // The plank is scaled 2 by 0.5 by 1, and its children, such as WoodPlane and the pivot
        // cylinder, take this scale too.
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
        // The rope is a sibling of the kernel under the root, 2 units above it: a kernel at (0, 1,
        // 0) gets its rope at (0, 3, 0).
        GameObject rope = Part("Rope", position + new Vector3(0f, 2f, 0f));
        GameObject kernel = Part("Kernel", position);
        Skin("KernelPlane", kernel);
        kernel.AddComponent<Rigidbody>();
        kernel.AddComponent<Collider>();
        Rope2D rope2D = rope.AddComponent<Rope2D>();
        // The hinge lives on the kernel while the rope's StartJoint points at it, and the Kernel
        // script holds the rope, so the two objects refer to each other.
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
        // The fuse particle point sits 0.63 above the bomb's centre.
        Transform fuse = Part("RopeParticle", new Vector3(0f, 0.63f, 0f), bomb).transform;
        Transform rope = Skin("RopePlane", bomb).transform;
        bomb.AddComponent<Collider>();
        Bomb script = bomb.AddComponent<Bomb>();
        script.RopeParticle = fuse;
        script.RopePlane = rope;
        script.TimeToExplosion = timeToExplosion;
        // Every bomb built here has explosion power 100; only the fuse time varies.
        script.ExplosionPower = 100f;
        return bomb;
    }

    public GameObject Ice(Vector3 position, float breakSpeed)
    {
        GameObject ice = Part("Ice", position);
        Skin("SquaredIcePlane", ice);
        // The trigger child sits at the ice's centre.
        GameObject trigger = Part("IceTrigger", Vector3.zero, ice);
        ice.AddComponent<Collider>();
        Ice script = ice.AddComponent<Ice>();
        script.breakSpeed = breakSpeed;
        script.trigger = trigger.AddComponent<IceTrigger>();
        script.trigger.Ice = ice.GetComponent<Rigidbody>();
        return ice;
    }
    public GameObject Spring(Vector3 position)
    {
        GameObject spring = Part("Spring", position);
        Transform texture = Skin("SpringTexture", spring).transform;
        spring.AddComponent<Collider>();
        spring.AddComponent<Spring>().springTexture = texture;
        return spring;
    }

    public GameObject Teleport(Vector3 first, Vector3 second)
    {
        // The teleport root stays at zero, so both point positions are local to that root.
        GameObject teleport = Part("Teleport", Vector3.zero);
        Teleport script = teleport.AddComponent<Teleport>();
        script.FirstPoint = TeleportPoint("FirstPoint", first, teleport);
        script.SecondPoint = TeleportPoint("SecondPoint", second, teleport);
        return teleport;
    }

    private TeleportPoint TeleportPoint(string name, Vector3 position, GameObject teleport)
    {
        GameObject point = Part(name, position, teleport);
        Skin("TeleportPlane", point);
        // The points' colliders are triggers, so pieces enter them instead of colliding.
        point.AddComponent<Collider>().isTrigger = true;
        return point.AddComponent<TeleportPoint>();
    }

    public GameObject WindDriven(Vector3 position, float angularSpeed, float maxAngularVelocity)
    {
        GameObject wind = Part("WindDriven", position);
        Skin("WindDrivenPlane", wind);
        wind.AddComponent<Collider>();
        WindDriven script = wind.AddComponent<WindDriven>();
        // The kind is fixed to WindDriven here, unlike Grass, Wood and Rock, which take it as an
        // argument.
        script.type = HippoObjectType.WindDriven;
        script.angularSpeed = angularSpeed;
        script.maxAngularVelocity = maxAngularVelocity;
        return wind;
    }

    public GameObject FallOnTouch(Vector3 position)
    {
        GameObject piece = Part("FallOnTouch", position);
        Skin("FallOnTouchPlane", piece);
        piece.AddComponent<Collider>();
        Rigidbody body = piece.AddComponent<Rigidbody>();
        // Kinematic and without gravity, the piece holds its place until these settings change.
        body.isKinematic = true;
        body.useGravity = false;
        piece.AddComponent<FallOnTouch>();
        return piece;
    }

    public GameObject NoOnClick(Vector3 position)
    {
        GameObject piece = Part("NoOnClick", position);
        piece.AddComponent<Collider>();
        piece.AddComponent<NoOnClick>();
        return piece;
    }

    public GameObject DestroyOnFall(Vector3 position)
    {
        GameObject fallOut = Part("FallOut", position);
        // A wide strip, 20 by 1 by 1, whose trigger collider marks the fall-out zone.
        fallOut.transform.localScale = new Vector3(20f, 1f, 1f);
        fallOut.AddComponent<Collider>().isTrigger = true;
        fallOut.AddComponent<DestroyOnFall>();
        return fallOut;
    }

    public GameObject GuiTime(float x, float y)
    {
        // The object's own position is (-10, -10, 0); the label's place on screen comes from the x
        // and y fields.
        GameObject label = Part("GuiTime", new Vector3(-10f, -10f, 0f));
        label.AddComponent<GUIText>();
        GuiTime script = label.AddComponent<GuiTime>();
        script.xPosition = x;
        script.yPosition = y;
        return label;
    }

    /// <summary>A plank that swings on a hinge, with the cylinder that shows its pivot.</summary>
    public GameObject WoodWithFixedPoint(HippoObjectType type, Vector3 position)
    {
        GameObject wood = Wood(type, position);
        // The pivot cylinder sits at the plank's centre and inherits its 2 by 0.5 by 1 scale.
        Part("Cylinder", Vector3.zero, wood);
        wood.AddComponent<WoodWidthFixedPoint>();
        return wood;
    }
    /// <summary>A plain body: a collider and a rigidbody of the given mass.</summary>
    public GameObject Body(string name, Vector3 position, float mass = 1f)
    {
        GameObject body = Part(name, position);
        body.AddComponent<Collider>();
        body.AddComponent<Rigidbody>().mass = mass;
        return body;
    }

    /// <summary>
    /// A piece by its name, for tests that take several kinds: Hippo, RED, Bomb (not lit), Kernel, Rock
    /// (square), Ice (breaks above speed 2), Ball (a plain body); any other name is a collider alone.
    /// </summary>
    public GameObject Piece(string name, Vector3 position)
    {
        // Matching is exact and case-sensitive, so "red" falls through to a bare collider; Bomb
        // gets a fuse time of 10 and Ice a break speed of 4.
        switch (name)
        {
            case "Hippo": return Hippo(position);
            case "RED": return Red(position);
            case "Bomb": return Bomb(position, 10f);
            case "Kernel": return Kernel(position);
            case "Rock": return Rock(HippoObjectType.SquaredRock, position);
            case "Ice": return Ice(position, 4f);
            case "Ball": return Body(name, position);
        }
        // Any other name gives an object with a collider only, with no body and no script.
        GameObject part = Part(name, position);
        part.AddComponent<Collider>();
        return part;
    }
}
