// Stand-in for Gamestrap's ESceneNames: one value per scene, named as the scene.
namespace Gamestrap
{
    public enum ESceneNames { Home, Lobby, Custom, Game, CombatDeck, GameCombat, Stat }
}
