using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

/// <summary>
/// Reads tip of the day rows by tip id.
/// </summary>
public interface ITipOfTheDayDataQueries
{
    List<TipOfTheDayDataModel> GetAll(int tipId);
}
