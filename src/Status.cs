/*
 * Defines off, on and blinking states, numbered 0 to 2.
 */
namespace BallGame
{
    public enum Status { OFF = 0, ON = 1, BLINK = 2 };
}
