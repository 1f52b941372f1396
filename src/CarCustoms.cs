/*
 * Switches the car body's shader and passes weapon choices on to a CarWeapon. Start looks up three
 * shaders by name. Toggling the outline swaps between the outline and diffuse shaders, and a hit
 * flash shows the unlit shader for five frames before restoring diffuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarCustoms : MonoBehaviour
{
    [SerializeField]
    private CarWeapon carWeapon;


    [SerializeField]
    private Renderer carRenderer;

    private CarManager carManager;

    Shader DiffuseShader;
    Shader OutlineShader;

    Shader hitShader;


    private Renderer mainWeaponRenderer;
    private Renderer sideWeaponRenderer;

    void Start()
    {
        carManager = CarManager.Instance;
        DiffuseShader = Shader.Find("Mobile/Diffuse");
        OutlineShader = Shader.Find("Outlined/Silhouetted Diffuse");
        hitShader = Shader.Find("Unlit/Color");
    }

    public void SetWeapon(DamageType type)
    {
        carWeapon.ChangeWeapon(type);
    }

    public void SetSideWeapon(SideWeaponType type)
    {
        carWeapon.ChangeSideArm(type);
    }

    public void SetWheelWeapon(WheelWeaponType type)
    {
        carWeapon.ChangeWheelWeapon(type);
    }

    public void ToggleOutlineShader(bool toggle)
    {
        // Assigning through .material gives this renderer its own material instance, so other
        // renderers sharing the material keep their shader.
        if (toggle) carRenderer.material.shader = OutlineShader;
        else carRenderer.material.shader = DiffuseShader;
    }

    public Renderer CarRenderer { get { return carRenderer; } }

    public void ApplyHitShader()
    {
        StartCoroutine("HitShaderIenum");
    }

    IEnumerator HitShaderIenum()
    {
        int frames = 5;

        // The flash always ends on the diffuse shader, even if the outline shader was on before
        // it.
        carRenderer.material.shader = hitShader;
       for(int i = 0; i < frames; i++)
        {
            yield return Yielders.EndOfFrame;
        }
        carRenderer.material.shader = DiffuseShader;

    }
}
