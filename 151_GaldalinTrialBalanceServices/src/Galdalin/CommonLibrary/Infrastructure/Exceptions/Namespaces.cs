// Services.cs has a using for this namespace but takes nothing from it; it is declared nowhere
// else, so it stands here empty.
namespace Galdalin.CommonLibrary.Infrastructure.Exceptions { }
