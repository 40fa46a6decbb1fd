/// <summary>
/// Doubles the collecting player's hit force for the effect's duration.
/// </summary>
public class HitStrengthPowerUp : PowerUp
{
    public HitStrengthPowerUp() : base(10f, 5f)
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
        SetTargetHitStrength(GetTargetHitStrength() * 2);
    }

    protected override void EndEffect()
    {
        // Halved, not reset, so two at once come back right.
        SetTargetHitStrength(GetTargetHitStrength() / 2);
    }
}
