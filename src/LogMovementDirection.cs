/*
 * The directions a log can slide in; LogSpawnManager maps each to its unit vector.
 */
public enum LogMovementDirection
{
    Back,
    Down,
    Forward,
    Left,
    Right,
    Up
}
