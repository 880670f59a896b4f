/*
 * Names three text effect kinds: TE_MULTI, TE_COMBO and TE_REMIX.
 */
namespace BallGame
{
    enum TextEffectType
    {
        TE_MULTI,
        TE_COMBO,
        TE_REMIX,
    }
}
