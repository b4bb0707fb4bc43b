// The engine player's part: the menu and game scenes and their prefabs, built in code with the objects, components and
// field values that the scripts expect (no engine scene files). World x, z; y = 0 unless said.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each helper returns the object or component it was given or made, so calls nest, as in
/// Hidden(Unit(Make(...))).
/// </summary>
public static class Scenes
{
    static GameObject Make(string name, Vector3 position = default, GameObject parent = null)
    {
        var go = new GameObject(name);
        // The parent is set first so the position is taken relative to it; with no parent the
        // position is in world coordinates.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static BoxCollider Box(GameObject go, float width, float height, float depth)
    {
        var box = go.AddComponent<BoxCollider>();
        // The box is centred on the object's origin, so a unit's 4 × 3 × 4 box spans y from -1.5
        // to 1.5.
        box.size = new Vector3(width, height, depth);
        return box;
    }

    // Tagged Unit, with health 100 of 100 on its team and a box.
    static GameObject Unit(GameObject go, int team, float width, float height, float depth)
    {
        go.tag = "Unit";
        var health = go.AddComponent<HealthSystem>();
        // Teams below: 1 for every player unit and building, 0 for the enemy tank, builder body
        // and extractors and for the rogue tank and base, 2 for the enemy barracks.
        health.health = health.maxhealth = 100;
        health.currentTeam = team;
        Box(go, width, height, depth);
        return go;
    }

    static NavMeshAgent Agent(GameObject go)
    {
        // Every agent gets speed 10 and a Rigidbody; the enemy and rogue tanks get this without a
        // MovementScript.
        var agent = go.AddComponent<NavMeshAgent>();
        agent.speed = 10;
        go.AddComponent<Rigidbody>();
        return agent;
    }

    static NavMeshAgent Mover(GameObject go, GameObject ring)
    {
        var movement = go.AddComponent<MovementScript>();
        movement.ringOnObject = ring;
        // The assignment's value is the new agent, so the tank can also store it on TankScript.
        return movement.agent = Agent(go);
    }

    static GameObject Extractor(string name, Vector3 position, int team, GameObject parent = null)
    {
        // The player's extractor sits at its resource spot's origin; the enemy's two stand at
        // world positions.
        var go = Unit(Make(name, position, parent), team, 10, 2, 10);
        go.AddComponent<ResourceActiveScript>().supplyAmount = 5;
        return Hidden(go);
    }

    static GameObject Crate(string name, Vector3 position)
    {
        var go = Make(name, position);
        go.tag = "Supplies";
        go.AddComponent<SuppliesScript>();
        // As a trigger the crate reports overlaps without blocking movement.
        Box(go, 10, 4, 10).isTrigger = true;
        return Hidden(go);
    }

    // A UI button with its handler component.
    static T Handler<T>(string name) where T : Component
    {
        var go = Make(name);
        go.AddComponent<Button>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The component's object must already carry a Button, or GetComponent yields null and
    /// AddListener throws.
    /// </summary>
    static void OnClick(Component c, Action call) => c.GetComponent<Button>().onClick.AddListener(call);

    public static void Menu()
    {
        // Play and Quit are separate objects whose buttons call the MenuScript on the Menu object.
        var menu = Make("Menu").AddComponent<MenuScript>();
        OnClick(Make("Play").AddComponent<Button>(), menu.PlayGame);
        OnClick(Make("Quit").AddComponent<Button>(), menu.QuitGame);
    }

    public static void Game()
    {
        // Prefabs, kept outside the scene.
        var builder = Unit(Engine.Prefab(Make("Builder")), 1, 4, 3, 4);
        // One hidden child is stored in both BuilderScript.projector and
        // MovementScript.ringOnObject; an instantiated builder gets both fields pointed at its own
        // copy of this child.
        var builderRing = Hidden(Make("ProjectorObject", parent: builder));
        builder.AddComponent<BuilderScript>().projector = builderRing;
        Mover(builder, builderRing);

        var tank = Unit(Engine.Prefab(Make("Tank")), 1, 4, 3, 4);
        var tankScript = tank.AddComponent<TankScript>();
        tankScript.ringOnObject = Hidden(Make("ProjectorObject", parent: tank));
        tankScript.shotIndicator = Hidden(Make("ShotIndicator", parent: tank));
        tankScript.agent = Mover(tank, tankScript.ringOnObject);

        var barracks = Unit(Engine.Prefab(Make("Barracks")), 1, 20, 10, 20);
        barracks.AddComponent<BarrackScript>().projector = Hidden(Make("ProjectorObject", parent: barracks));
        // Spawn points are children 30 units toward -z from their building's origin, here and
        // under the command structure.
        Make("SpawnLocation", new Vector3(0, 0, -30), barracks);

        var blueprint = Engine.Prefab(Make("BarracksBlueprint"));
        blueprint.AddComponent<BuildingScript>().building = barracks;
        var redBlueprint = Engine.Prefab(Make("RedBlueprint"));
        redBlueprint.AddComponent<badExtractScript>();

        var enemyBuilder = Engine.Prefab(Make("EnemyBuilder"));
        // The EnemyBuilder root carries no components; its Body child is the unit.
        var body = Unit(Make("Body", parent: enemyBuilder), 0, 4, 3, 4);
        body.AddComponent<DeathLogicSimple>();
        body.AddComponent<Rigidbody>();

        var enemyTank = Unit(Engine.Prefab(Make("EnemyTank")), 0, 4, 3, 4);
        var attacker = enemyTank.AddComponent<AttackBehaviorExperiment>();
        attacker.shotIndicator = Hidden(Make("ShotIndicator", parent: enemyTank));
        attacker.agent = Agent(enemyTank);

        // Camera, ground and UI.
        var rig = Make("CameraRig");
        var view = rig.AddComponent<CameraController>();
        // The camera sits 100 units above the rig it belongs to.
        var camera = Make("Main Camera", new Vector3(0, 100, 0), rig);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        view.cameraTransform = camera.transform;
        view.normalSpeed = 0.5f;
        view.fastSpeed = 2;
        view.movementTime = 5;
        view.rotationAmount = 1;
        view.zoomAmount = new Vector3(0, -10, 0);

        var ground = Make("Ground");
        ground.layer = 8;
        // Layer 8 and a 2000 × 1 × 2000 box centred at y = -0.5 put the ground's top face at y = 0
        // and its bottom at -1.
        Box(ground, 2000, 1, 2000).center = new Vector3(0, -0.5f, 0);

        var minerals = Make("Minerals").AddComponent<Text>();
        Make("Resources").AddComponent<MineralScript>().mineralText = minerals;
        var timer = Make("Timer");
        timer.AddComponent<Text>();
        timer.AddComponent<TimerController>();

        var engineer = Handler<CreateEngineer>("CreateEngineer");
        engineer.builderUnit = builder;
        OnClick(engineer, engineer.createEngineer);
        var tanks = Handler<CreateTank>("CreateTank");
        tanks.tankUnit = tank;
        OnClick(tanks, tanks.createTank);
        var build = Handler<BuildBarracks>("CreateBarracks");
        build.barracks_blueprint = blueprint;
        OnClick(build, build.spawn_barracks_blueprint);
        Make("CreateCommandCenter").AddComponent<Button>();
        var extract = Handler<CreateResourceExtractor>("CreateResourceGen");
        extract.blueprint = redBlueprint;
        OnClick(extract, extract.CreateExtractor);
        var quit = Handler<QuitButtonScript>("QuitButton");
        OnClick(quit, quit.QuitGame);
        Hidden(quit.gameObject);
        var loss = Hidden(Make("LossScreen"));
        var win = Hidden(Make("WinScreen"));

        var manager = Make("GameController").AddComponent<GameManager>();
        manager.gameLossScreen = loss;
        manager.winGameScreen = win;
        manager.quitButton = quit.gameObject;
        var events = Make("EventSystem");
        events.AddComponent<SelectionArmyHolder>();
        events.AddComponent<armySelector>();

        // The player.
        var command = Unit(Make("CommandStructure", new Vector3(-200, 0, 0)), 1, 20, 10, 20);
        // The command structure stands at x = -200 and its resource spot 100 units further along
        // z; the spot's extractor is a child at the spot's origin.
        command.AddComponent<CommandStructureScript>().projector = Hidden(Make("ProjectorObject", parent: command));
        Make("SpawnLocation", new Vector3(0, 0, -30), command);
        var spot = Make("ResourceSpot", new Vector3(-200, 0, 100));
        Box(spot, 10, 2, 10);
        var slot = spot.AddComponent<resourceSpotScript>();
        slot.greenBlueprint = Hidden(Make("GreenBlueprint", parent: spot));
        slot.extractor = Extractor("Extractor", default, 1, spot);
        slot.redBlueprint = redBlueprint;

        // The enemy.
        var ai = Make("EnemyAI").AddComponent<EasyEnemyAI>();
        ai.GameController = manager.gameObject;
        ai.builderUnit = enemyBuilder;
        ai.tankPrefab = enemyTank;
        // The enemy base marker is at x = 200 and its hidden barracks at x = 250, whose spawn
        // point is given in world coordinates, 30 units toward -z, as it has no parent.
        ai.baseStartSpawnReference = Make("EnemyBase", new Vector3(200, 0, 0));
        ai.preBuiltBarracks = Hidden(Unit(Make("EnemyBarracks", new Vector3(250, 0, 0)), 2, 20, 10, 20));
        ai.preBuiltBarracks.AddComponent<DeathLogicSimple>();
        ai.preBuiltBarracksSpawn = Make("EnemyBarracksSpawn", new Vector3(250, 0, -30));
        // The enemy extractors stand 100 units along z from x = 200 and 250.
        ai.extractorSpot1 = Extractor("EnemyExtractor1", new Vector3(200, 0, 100), 0);
        ai.extractorSpot2 = Extractor("EnemyExtractor2", new Vector3(250, 0, 100), 0);

        // The neutral guard, its base and crates, and the bullet.
        var rogue = Make("RogueTank", new Vector3(0, 0, 200));
        var patrol = rogue.AddComponent<RoguePatrolBehavior>();
        var attack = rogue.AddComponent<RogueAttack>();
        // RogueAttack starts disabled; both behaviours share the agent made on the next line.
        attack.enabled = false;
        patrol.agent = attack.agent = Agent(rogue);
        Unit(rogue, 0, 4, 3, 4).AddComponent<RogueTankManager>();
        attack.shotIndicator = Hidden(Make("ShotIndicator", parent: rogue));
        var range = Make("Range", parent: rogue);
        // Layer 2 and a 30-unit trigger cube centred on the rogue, reaching 15 units out each way.
        range.layer = 2;
        Box(range, 30, 30, 30).isTrigger = true;
        range.AddComponent<RangeIndicator>().Parent = rogue;
        // The four corners make a 100 × 100 square, x from -50 to 50 and z from 150 to 250,
        // centred on the rogue's start at (0, 200).
        patrol.corner1 = Make("Corner1", new Vector3(-50, 0, 150));
        patrol.corner2 = Make("Corner2", new Vector3(50, 0, 150));
        patrol.corner3 = Make("Corner3", new Vector3(50, 0, 250));
        patrol.corner4 = Make("Corner4", new Vector3(-50, 0, 250));
        var rogueBase = Unit(Make("RogueBase", new Vector3(0, 0, 300)), 0, 20, 10, 20);
        rogueBase.AddComponent<RogueBaseManager>();
        var drop = Make("RogueBaseEvent").AddComponent<RogueBaseEvent>();
        drop.guard = rogue;
        drop.destructibleBase = rogueBase;
        // The rogue base is at z = 300; the hidden crates lie 30 units short of the patrol square
        // and 30 units past the base.
        drop.supplies1 = Crate("Supplies1", new Vector3(0, 0, 120));
        drop.supplies2 = Crate("Supplies2", new Vector3(0, 0, 330));
        // The bullet starts one unit up at z = 260.
        var bullet = Make("Bullet", new Vector3(0, 1, 260));
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BulletScript>();
        Box(bullet, 1, 1, 1);
    }
}
