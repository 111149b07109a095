using UnityEngine;

/// <summary>
/// After-images of a unit: CSimulationManager parks the models a unit's after-images use.
/// </summary>
public class CTriggerAfterEffect
{
    public class cAfterEffect
    {
        public CVisual pVisual;
        public Animator pAnimator;

        public cAfterEffect(CVisual pVisual, Animator pAnimator)
        {
            this.pVisual = pVisual;
            this.pAnimator = pAnimator;
        }
    }
}
