using UnityEngine;

public class RocketTrailTest : MonoBehaviour {

    public SkinnedMeshRenderer smr;

    float val0;
    float val1;
    float val2;
    float val3 = 100;

    bool val0GoingUp = true;
    bool val1GoingUp = true;
    bool val2GoingUp = true;

    float val0BlendRate = 3;
    float val1BlendRate = 3;
    float val2BlendRate = 3;

    float randBlendRateMin = 14;
    float randBlendRateMax = 20;

    void Awake () {
        val0BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
        val1BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
        val2BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
    }

    void Update () {

        transform.Rotate (0, 0, 1);

        if (val3 > 0) {
            val3 -= 10;
            smr.SetBlendShapeWeight (3, val3);
        }

        if (val0GoingUp) {
            if (val0 < 100) {
                val0 += val0BlendRate;
            } else {
                val0GoingUp = false;
                val0BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
            }
        } else {
            if (val0 > 0) {
                val0 -= val0BlendRate;
            } else {
                val0GoingUp = true;
                val0BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
            }
        }

        if (val1GoingUp) {
            if (val1 < 100) {
                val1 += val1BlendRate;
            } else {
                val1GoingUp = false;
                val1BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
            }
        } else {
            if (val1 > 0) {
                val1 -= val1BlendRate;
            } else {
                val1GoingUp = true;
                val1BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
            }
        }

        if (val2GoingUp) {
            if (val2 < 100) {
                val2 += val2BlendRate;
            } else {
                val2GoingUp = false;
                val2BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
            }
        } else {
            if (val2 > 0) {
                val2 -= val2BlendRate;
            } else {
                val2GoingUp = true;
                val2BlendRate = Random.Range (randBlendRateMin, randBlendRateMax);
            }
        }

        smr.SetBlendShapeWeight (0, val0);
        smr.SetBlendShapeWeight (1, val1);
        smr.SetBlendShapeWeight (2, val2);
    }
}
