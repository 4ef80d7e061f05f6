using UnityEngine;

/// <summary>
/// Offsets the car shadow from the Rigidbody2D rotation so it shifts as the car turns.
/// </summary>
public class ShadowControl : MonoBehaviour
{

    private Rigidbody2D Rb;
    public GameObject CarShadow;
    public float shadowMagnitude = 0.25f;
    private float ShadowXPosition;
    private float shadowYPosition;

    private float CarRotation;
    private float Slope;
    private float mulitplier;
    private float CarRotationAbs;

    // Use this for initialization
    void Start()
    {
        Rb = GetComponent<Rigidbody2D>();
        // Shadow offset changes linearly with angle: with magnitude 0.25, each degree moves it
        // 0.25/90 ≈ 0.0028 units.
        Slope = shadowMagnitude / 90;
        mulitplier = 1;
    }

    // Update is called once per frame
    void Update()
    {
        CarRotation = Rb.rotation;

        // Angles below -180 are first turned positive by whole turns; positive angles then fold
        // into the range -180 to 180 by quadrant, for example 300 gives quadrant 3 and -90 + 30 = -60.
        if (CarRotation < -180)
            CarRotation = CarRotation % 360 + 360;

        if (CarRotation > 0)
        {
            int quadrant = ((int)CarRotation / 90) % 4; // to get the multiple of 90

            if (quadrant < 1)
                CarRotation = CarRotation % 90;
            else if (quadrant < 2)
                CarRotation = 90 + (CarRotation % 90);
            else if (quadrant < 3)
                CarRotation = -180 + (CarRotation % 90);
            else if (quadrant < 4)
                CarRotation = -90 + (CarRotation % 90);

        }

        CarRotationAbs = Mathf.Abs(CarRotation);

        if (CarRotation < 0)
        {
            mulitplier = -1;
        }
        else
        {
            mulitplier = 1;
        }
        if (CarRotationAbs >= 0 && CarRotationAbs <= 90)
        {
            ShadowXPosition = -Slope * CarRotation;
            shadowYPosition = mulitplier * Slope * CarRotation - shadowMagnitude;
        }
        else if (CarRotationAbs > 90 && CarRotationAbs <= 180)
        {
            ShadowXPosition = Slope * CarRotation - mulitplier * shadowMagnitude * 2;
            shadowYPosition = mulitplier * Slope * CarRotation - shadowMagnitude;
        }
        CarShadow.transform.localPosition = new Vector3(ShadowXPosition, shadowYPosition, 0);
    }


}
