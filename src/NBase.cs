// UIBossClear, UIGameOver, UIInfinity, UIInfinityGameOver and UILoading name this namespace; nothing of it is used.
namespace NBase
{
}
