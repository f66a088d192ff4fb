using Galdalin.CommonLibrary.Data.SqlClient;
using System;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries
{
    /// <summary>
    /// Helper class for to add paging functionality to any query.
    /// </summary>
    public static class PagingHelper
    {
        /// <summary>
        /// Add paging to an SQL query.
        /// </summary>
        /// <param name="orderBy">A function that given a SortHint (null if none specified) will return an order by clause.</param>
        /// <returns>A new SQL statement.</returns>
        public static string AddPagingClause(this string sql, SortHint sortHint, Func<SortHint, string> orderBy)
        {
            if (string.IsNullOrWhiteSpace(sql))
            {
                throw new ArgumentOutOfRangeException(nameof(sql));
            }

            var pagingClause = PagingClause(sortHint, orderBy);
            // The line breaks around each part keep the appended clause from running into the last
            // token of the caller's SQL.
            return $"\r\n{sql}\r\n{pagingClause}\r\n";
        }

        /// <summary>
        /// Add paging to an SQL query.
        /// </summary>
        /// <param name="sortClause">A full order by clause to use for both paging and sorting.</param>
        /// <returns>A new SQL statement.</returns>
        public static string AddPagingClause(this string sql, string sortClause)
        {
            if (string.IsNullOrWhiteSpace(sql))
            {
                throw new ArgumentOutOfRangeException(nameof(sql));
            }

            var pagingClause = PagingClause(sortClause);
            return $"\r\n{sql}\r\n{pagingClause}\r\n";
        }

        /// <summary>
        /// Create an order by clause plus the necessary paging syntax.
        /// </summary>
        /// <param name="orderBy">A function that given a SortHint (null if none specified) will return an order by clause.</param>
        /// <returns>An SQL clause.</returns>
        public static string PagingClause(SortHint sortHint, Func<SortHint, string> orderBy)
        {
            if (orderBy == null)
            {
                throw new ArgumentNullException(nameof(orderBy));
            }

            var orderClause = orderBy(sortHint);
            return PagingClause(orderClause);
        }

        /// <summary>
        /// Create an order by clause plus the necessary paging syntax.
        /// </summary>
        /// <param name="sortClause">A full order by clause to use for both paging and sorting.</param>
        /// <returns>An SQL clause.</returns>
        public static string PagingClause(string sortClause)
        {
            if (string.IsNullOrWhiteSpace(sortClause))
            {
                throw new ArgumentOutOfRangeException(nameof(sortClause));
            }

            // The offset and fetch syntax is only valid after an order by clause, which is why a
            // blank sort clause is rejected.
            var pagingClause = PagingClause();

            return $"\r\n{sortClause}\r\n{pagingClause}\r\n";
        }

        /// <summary>
        /// Create the paging syntax that can be appended on to the end of an ordered query.
        /// </summary>
        /// <returns>An SQL clause.</returns>
        public static string PagingClause() => "\r\noffset \r\n    @pageSize * (@pageNumber -1) row\r\nfetch \r\n    next @pageSize rows only\r\n";

        public static SqlCommand AddPagingParameters(this SqlCommand command, int pageNumber, int pageSize)
        {
            if(command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }
            // Page numbers start at 1, because page 0 would give a negative offset.
            if(pageNumber < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(pageNumber));
            }
            // A page size below 1 would fetch no rows or give a negative offset, so it is
            // rejected.
            if (pageSize < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(pageSize));
            }

            command.AddWithValue("@pageNumber", pageNumber);
            command.AddWithValue("@pageSize", pageSize);

            return command;
        }
    }
}
