/*
 * Extends LazyProperty so a known value can be supplied up front and marked initialized.
 */
using Galdalin.CommonLibrary.Infrastructure;
namespace Galdalin.TrialBalance.Infrastructure
{
    public class SemiEagerProperty<T> : LazyProperty<T>
    {
        public void Initialize(T value)
        {
            Initialized = true;
            Value = value;
        }
    }
}
