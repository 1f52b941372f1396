// Prefabs Prefabs/New Vehicles/FinalVehicles/<CarName> (one per car of the table) and
// .../VehicleCommonObjects, the weapons and effects that CarManager puts under the car.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Host
{
	const string VehiclesPath = "Prefabs/New Vehicles/FinalVehicles/";

	static readonly string[] CarNames = { "Buggy", "Pickup", "Truck" };

	/// <summary>The car: its body (tagged Vehicle, the one collider that blocks and obstacle cars
	/// react to), front collision and health on the root with the Rigidbody; the MissionNavigator a
	/// direct child, as it takes its parent for the player.</summary>
	static GameObject BuildCar(string name)
	{
		GameObject car = Obj(name, null, typeof(RCCCarControllerV2), typeof(Rigidbody), typeof(VehicleHealth), typeof(VehicleFrontCollision));
		car.tag = "Vehicle";
		Solid(car, new Vector3(2f, 1.5f, 4f));
		CarWeapon weapons = Obj("Weapons", car.transform).AddComponent<CarWeapon>();
		List<GameObject> main = Named<DamageType>(weapons.transform, true);
		main.Find(w => w.name == "Flamethrower").AddComponent<FlameThrowerRotator>().direction = Vector3.up;
		Set(weapons, "weapons", main);
		Set(weapons, "sideWeapons", Named<SideWeaponType>(weapons.transform, true));
		Set(weapons, "wheelWeapons", Named<WheelWeaponType>(weapons.transform, false));
		CarCustoms customs = car.AddComponent<CarCustoms>();
		Set(customs, "carWeapon", weapons);
		Set(customs, "carRenderer", Mesh("Body", car.transform));

		MissionNavigator navigator = Obj("MissionNavigator", car.transform).AddComponent<MissionNavigator>();
		Transform t = navigator.transform;
		Set(navigator, "arrowSprite", Mesh("Arrow", t).transform);
		TextMesh distance = Obj("Distance", t, typeof(TextMesh)).GetComponent<TextMesh>();
		distance.gameObject.AddComponent<MeshRenderer>();
		Set(navigator, "distance", distance);
		Set(navigator, "circle", Mesh("Circle", t));
		Set(navigator, "directionEmitter", Particles("DirectionEmitter", t));
		Set(navigator, "goalEmitter", Particles("GoalEmitter", t));
		return car;
	}

	static GameObject BuildVehicleCommonObjects()
	{
		GameObject root = Obj("VehicleCommonObjects");
		VehicleCommonObjects common = root.AddComponent<VehicleCommonObjects>();
		List<GameObject> weapons = Named<DamageType>(Obj("Weapons", root.transform).transform, false);
		Set(common, "weapons", weapons);
		// The laser's beam: a trigger reaching 20 ahead of the car.
		GameObject laser = weapons.Find(w => w.name == "Laser");
		laser.AddComponent<LaserCollision>();
		BoxCollider beam = Solid(laser, new Vector3(1f, 1f, 20f));
		beam.center = new Vector3(0f, 0f, 10f);
		beam.isTrigger = true;
		Set(common, "sideWeapons", Named<SideWeaponType>(Obj("SideWeapons", root.transform).transform, false));
		common.smokeEffects = new[] { Particles("Smoke", root.transform) };
		common.fireEffects = new[] { Particles("Fire", root.transform) };
		common.VehicleExplosionEffect = Particles("Explosion", root.transform);
		common.VehicleFireEffect = Particles("VehicleFire", root.transform);
		common.BumpEffect = Particles("Bump", root.transform);
		GameObject pivot = Obj("CameraPivot", root.transform, typeof(CarCameraTarget));
		pivot.transform.localPosition = new Vector3(0f, 3f, 4f);
		common.CameraPivot = pivot.GetComponent<CarCameraTarget>();
		return root;
	}

	/// <summary>An object per member of the enum (but Car and none, which are no weapon), hidden;
	/// with a Weapon holding the object's mesh renderer where asked.</summary>
	static List<GameObject> Named<T>(Transform parent, bool weapon) where T : Enum
	{
		return Enum.GetNames(typeof(T)).Where(n => n != "Car" && n != "none").Select(n =>
		{
			GameObject go = Obj(n, parent);
			if (weapon) go.AddComponent<Weapon>().weaponMesh = go.AddComponent<MeshRenderer>();
			go.SetActive(false);
			return go;
		}).ToList();
	}

	static Renderer Mesh(string name, Transform parent) { return Paint(Obj(name, parent)); }

	/// <summary>A blank mesh renderer with a material.</summary>
	static Renderer Paint(GameObject go)
	{
		Renderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material(Shader.Find("Mobile/Diffuse"));
		return r;
	}

	static ParticleSystem Particles(string name, Transform parent)
	{
		return Obj(name, parent, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
	}
}
