// DatabaseStatsModel imports this namespace of 148, which holds no type any part of the tree declares.
namespace Galdalin.Engagement.BL.Entities.Extensions { }
