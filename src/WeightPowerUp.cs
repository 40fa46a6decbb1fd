/// <summary>
/// Doubles the collecting player's weight for the effect's duration.
/// </summary>
public class WeightPowerUp : PowerUp
{
    public WeightPowerUp() : base(10f, 5f)
    {
    }

    protected override void _Start()
    {
    }

    protected override void _Update()
    {
    }

    protected override void StartEffect()
    {
        SetTargetWeight(GetTargetWeight() * 2);
    }

    protected override void EndEffect()
    {
        // Halved, not reset, so two at once come back right.
        SetTargetWeight(GetTargetWeight() / 2);
    }
}
