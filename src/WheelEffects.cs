/*
 * Scales each wheel's tire friction to the surface tag under it and scatters dust behind wheels on
 * dirt. The owner calls WheelsFixedUpdate, which probes the four colliders, rescales their
 * stiffness and records which wheels touch Dirt. It also calls WheelsUpdate, which emits dust from
 * those flags when the car is fast enough. Every wheel is scaled from the front-left wheel's
 * stiffness captured at construction.
 */
using UnityEngine;

//this class handles various effects for the car wheels as well as the dust left behind when driving on dirt.
public class WheelEffects
{
    private CarController carControlScript;
    /// <summary>
    /// Captured once in the constructor, these base curves are what the surface multipliers apply
    /// to, rather than the current curve. Repeated updates therefore never compound, e.g. staying
    /// on dirt keeps 0.5 and never drops to 0.25.
    /// </summary>
    private WheelFrictionCurve curveOriginal;
    private WheelFrictionCurve curveSideOriginal;
    private CarData carData;
    private bool shouldEmitDustFL;
    private bool shouldEmitDustFR;
    private bool shouldEmitDustBL;
    private bool shouldEmitDustBR;
    private ParticleSystem dustPS;
    private CarPhysics carPhysics;

    public WheelEffects(CarData carData, CarPhysics carPhysics)
    {
        this.carData = carData;
        curveOriginal = carData.wheelColFL.forwardFriction;
        curveSideOriginal = carData.wheelColFL.sidewaysFriction;
        // A single shared particle system is found through the object tagged GameController and
        // moved to each wheel before it emits.
        dustPS = GameObject.FindGameObjectWithTag("GameController").GetComponent<SimControl>().dustPS;
        this.carPhysics = carPhysics;
    }

    public void WheelsUpdate()
    {
        // The speed check uses the absolute value, so reversing above 15 also raises dust.
        if (Mathf.Abs(carPhysics.GetCarSpeed()) > 15f)
        {
            EmitDust();
        }
    }

    private void EmitDust()
    {
        float dustEmissionChance = 0.3f;

        // Rear wheels take priority: if either rear wheel is on dirt, only rear wheels emit. Front
        // wheels emit only when neither rear wheel does.
        if (shouldEmitDustBL || shouldEmitDustBR)
        {
            // Each qualifying wheel emits one particle with a 30 percent chance per call, about
            // one every three or four frames.
            if (shouldEmitDustBL && Random.Range(0f, 1f) < dustEmissionChance)
            {
                dustPS.transform.position = carData.wheelColBL.transform.position;
                dustPS.Emit(1);
            }

            if (shouldEmitDustBR && Random.Range(0f, 1f) < dustEmissionChance)
            {
                dustPS.transform.position = carData.wheelColBR.transform.position;
                dustPS.Emit(1);
            }
        }
        else
        {
            if (shouldEmitDustFL && Random.Range(0f, 1f) < dustEmissionChance)
            {
                dustPS.transform.position = carData.wheelColFL.transform.position;
                dustPS.Emit(1);
            }

            if (shouldEmitDustFR && Random.Range(0f, 1f) < dustEmissionChance)
            {
                dustPS.transform.position = carData.wheelColFR.transform.position;
                dustPS.Emit(1);
            }
        }
    }

    public void WheelsFixedUpdate()
    {
        UpdateWheel(carData.wheelColFL, ref shouldEmitDustFL);
        UpdateWheel(carData.wheelColFR, ref shouldEmitDustFR);
        UpdateWheel(carData.wheelColBL, ref shouldEmitDustBL);
        UpdateWheel(carData.wheelColBR, ref shouldEmitDustBR);
    }

    private void UpdateWheel(WheelCollider wheelCol, ref bool shouldEmitDust)
    {
        // The flag is cleared first, so a wheel in the air or off dirt stops emitting. In the air,
        // friction keeps its last value.
        shouldEmitDust = false;

        WheelHit hit;
        if (wheelCol.GetGroundHit(out hit))
        {
            // Dirt halves the stiffness, Ice cuts it to 20 percent, and any other surface restores
            // it. With a base of 1, that gives 0.5 on dirt and 0.2 on ice.
            if (hit.collider.CompareTag("Dirt"))
            {
                WheelDataGravel(wheelCol);
                shouldEmitDust = true;
            }
            else if (hit.collider.CompareTag("Ice"))
            {
                WheelDataIce(wheelCol);
            }
            else
            {
                WheelDataStandard(wheelCol);
            }
        }
    }


    private void WheelDataIce(WheelCollider wheelCol)
    {
        float forwardStiffness = curveOriginal.stiffness * 0.2f;
        float sideStiffness = curveSideOriginal.stiffness * 0.2f;
        UpdateFrictionCurves(wheelCol, forwardStiffness, sideStiffness);
    }

    private void WheelDataGravel(WheelCollider wheelCol)
    {
        float forwardStiffness = curveOriginal.stiffness * 0.5f;
        float sideStiffness = curveSideOriginal.stiffness * 0.5f;
        UpdateFrictionCurves(wheelCol, forwardStiffness, sideStiffness);
    }

    private void WheelDataStandard(WheelCollider wheelCol)
    {
        float forwardStiffness = curveOriginal.stiffness;
        float sideStiffness = curveSideOriginal.stiffness;
        UpdateFrictionCurves(wheelCol, forwardStiffness, sideStiffness);
    }

    private void UpdateFrictionCurves(WheelCollider wheelCol, float stiffness, float sideStiffness)
    {
        // The friction properties return struct copies, so each curve is copied, edited and
        // assigned back; changing the copy alone has no effect.
        WheelFrictionCurve forwardFriction = wheelCol.forwardFriction;
        forwardFriction.stiffness = stiffness;
        wheelCol.forwardFriction = forwardFriction;

        WheelFrictionCurve sidewaysFriction = wheelCol.sidewaysFriction;
        sidewaysFriction.stiffness = sideStiffness;
        wheelCol.sidewaysFriction = sidewaysFriction;
    }
}
