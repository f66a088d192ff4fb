/*
 * One global option keyed by the GlobalOptionIds enum, holding an enabled flag, a string value,
 * XML data and a nullable last-change date.
 */
using System;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IGlobalOptionEntity
    {
        GlobalOptionIds Id { get; }
        bool Enabled { get; }
        string Value { get; }
        string XMLData { get; }
        DateTime? LastChangedDate { get; }
    }
}
