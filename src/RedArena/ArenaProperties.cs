/*
 * Holds one arena constant, the guessing draw chance 0.3f.
 */
namespace RedArena {
public class ArenaProperties {
    public const float GuessingDrawChance = 0.3f;
}
}
