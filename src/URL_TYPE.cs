/*
 * Defines four values, DAY, WEEK, MONTH and ALL, numbered 0 to 3.
 */
namespace BallGame
{
    public enum URL_TYPE { DAY = 0, WEEK = 1, MONTH = 2, ALL = 3 };
}
