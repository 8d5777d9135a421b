/*
 * Scene builders are registered by name in Application.levels; LoadLevel only notes the name, and
 * the next Frame clears the roots and runs the builder. Make creates each object, which joins the
 * running scene on construction. Prefab then takes an object back out, so only the copies that
 * Instantiate makes run or collide. Numbered script fields are filled by reflection, and Sound
 * pairs a script with an AudioSource.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the three scenes in code from the real scripts, with blank placeholder objects for the art,
/// and registers each with LoadLevel under its name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The Chase builder is registered under "Main", so LoadLevel("Main") builds the chase
        // scene.
        Application.levels["Menu"] = Menu;
        Application.levels["Main"] = Chase;
        Application.levels["Garage"] = Garage;
    }

    static void Menu()
    {
        Make("MenuController", null, 0, 0, 0, typeof(MenuController));
        Sound("SEpush", typeof(SEpush));
        Make("ground", null, 0, 0, 0, typeof(Menu_Jimen));
        GameObject car = Make("car", null, 0, 0, 0, typeof(Menu_mainCar));
        Make("body", car, 0, 1.7745f, 0, typeof(Menu_mainCar_updown));
        foreach (float x in new[] { -0.9f, 0.9f })
            foreach (float z in new[] { -1.3f, 1.3f }) Make("tire", car, x, 0.4f, z, typeof(menu_Tire));
        // The inner Make runs first and returns the police car root; the siren light is then
        // placed 1.5 above it as its child.
        Make("sirenLight", Make("poliCar", null, -2.2f, 0, -8, typeof(Menu_poliCar)), 0, 1.5f, 0, typeof(sirenLight));
        Make("sirenLight", Make("poliCar2", null, -1.5f, 0, -14, typeof(Menu_poliCar2)), 0, 1.5f, 0, typeof(sirenLight));
    }

    static void Chase()
    {
        // As a prefab the police car neither runs nor collides until a copy is instantiated; the
        // Rigidbody is what lets its copies trigger collisions, since a pair needs at least one.
        GameObject police = Prefab(Make("poliCar", null, 0, 0, 0, typeof(poliCar), typeof(Rigidbody), typeof(BoxCollider)));
        // BoxCollider takes its box from localScale, so this sets the car's hit box to 2 x 1.5 x
        // 4.
        police.transform.localScale = new Vector3(2, 1.5f, 4);
        Make("sirenLight", police, 0, 1.5f, 0, typeof(sirenLight));
        Make("GameController", null, 0, 0, 0, typeof(GameController)).GetComponent<GameController>().poliCarOj = police;

        JimenOnController road = Make("JimenOnController", null, 0, 0, 0, typeof(JimenOnController)).GetComponent<JimenOnController>();
        // The fields jimen1Oj to jimen15Oj are set by name; if one is renamed, GetField returns
        // null and SetValue throws a NullReferenceException.
        for (int i = 1; i <= 15; i++) typeof(JimenOnController).GetField("jimen" + i + "Oj").SetValue(road, Segment("jimen" + i));
        GameObject backCube = Prefab(Make("Cube", null, 0, 0, 0, typeof(BoxCollider)));
        backCube.transform.localScale = new Vector3(70, 3, 1);
        Make("BackCubeOnController", null, 0, 0, 0, typeof(BackCubeOnController)).GetComponent<BackCubeOnController>().backCubeOj = backCube;

        GameObject car = Make("mainCar", null, 0, 0, 0, typeof(mainCar), typeof(Rigidbody), typeof(BoxCollider));
        car.transform.localScale = new Vector3(2, 1.5f, 4);
        Make("body", car, 0, 1.85f, 0, typeof(bodyKatamuki));
        foreach (float x in new[] { -0.9f, 0.9f })
        {
            Make("tire", Make("frontTire", car, x, 0.4f, 1.3f, typeof(frontTire)), 0, 0, 0, typeof(rotaTire));
            Make("tire", car, x, 0.4f, -1.3f, typeof(rotaTire));
        }
        // The Renderer passed in is what gives .renderer a value here instead of null.
        Make("kiseki", car, 0, 0, -2, typeof(kiseki), typeof(Renderer)).renderer.enabled = false;

        foreach (Type sound in new[] { typeof(SEcrash), typeof(SEgetaway), typeof(SEgetpts), typeof(SEpush), typeof(SEsiren2), typeof(SEskid) })
            Sound(sound.Name, sound);
        // Play only sets isPlaying, so the engine and siren start out playing when the scene
        // loads.
        Sound("SEengine", typeof(SEengine)).audio.Play();
        Sound("SEsiren", typeof(SEsiren)).audio.Play();
    }

    /// <summary>A 70-long piece of road: a "next" point where the following piece goes, a block named "Cube" on each side, a billboard.</summary>
    static GameObject Segment(string name)
    {
        GameObject segment = Prefab(Make(name, null, 0, 0, 0, typeof(jimen)));
        // A bare marker 70 along z, matching the segment's length.
        Make("next", segment, 0, 0, 70);
        // At x of ±35 with a width of 10, each side block spans 30 to 40 out from the middle.
        foreach (float x in new[] { -35f, 35f }) Make("Cube", segment, x, 1, 0, typeof(BoxCollider)).transform.localScale = new Vector3(10, 3, 70);
        kanban billboard = Make("kanban", segment, 31, 6, 0, typeof(Renderer), typeof(kanban)).GetComponent<kanban>();
        for (int i = 1; i <= 10; i++) typeof(kanban).GetField("kan" + i + "mate").SetValue(billboard, new Material { name = "billboard" + i });
        return segment;
    }

    static void Garage()
    {
        Make("GarageController", null, 0, 0, 0, typeof(GarageController));
        Make("garageCar", null, 0, 0, 0, typeof(garageCar));
        Make("Camera", null, 0, 3, -8, typeof(Garage_Camera));
        Sound("SEpush", typeof(SEpush));
        Sound("SEfanfare", typeof(SEfanfare));
    }

    /// <summary>A blank placeholder object at a place under its parent, with these components.</summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z, params Type[] components)
    {
        GameObject obj = new GameObject(name);
        // The parent is set before localPosition because the parent setter keeps the world
        // position and rewrites localPosition; in the other order, the offset below would be
        // converted instead of kept.
        if (parent != null) obj.transform.parent = parent.transform;
        obj.transform.localPosition = new Vector3(x, y, z);
        // The Transform is always the first component, which lets Copy skip it.
        foreach (Type component in components) obj.AddComponent(component);
        return obj;
    }

    static GameObject Sound(string name, Type script) => Make(name, null, 0, 0, 0, script, typeof(AudioSource));

    /// <summary>Takes the object out of the running scene, to be copied by Instantiate.</summary>
    static GameObject Prefab(GameObject obj)
    {
        GameObject.roots.Remove(obj);
        return obj;
    }
}
