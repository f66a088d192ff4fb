/*
 * A ProductVersions whose constructor calls ClearAll, giving tests a cleared start.
 */
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Mocks
{
  public class MockProductVersions : ProductVersions
  {
    public MockProductVersions()
    {
      ClearAll();
    }
  }
}
