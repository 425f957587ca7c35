/*
 * Checks that QueryContion appends a SQL fragment, after a single space, only for a set value, and
 * that list values fill the {0} placeholder.
 */
using System.Collections.Generic;
using System.Text;
using CymeDor.Common;
using Xunit;

namespace CymeDor.Tests
{
    public class QueryContionTests
    {
        [Fact]
        public void AppendsOnlyForASetValue()
        {
            var sql = new StringBuilder("select * from t where 1=1");
            sql.QueryContion("and A=@A", null);
            sql.QueryContion("and B=@B", "  ");
            sql.QueryContion("and C in ({0})", new List<string>());
            Assert.Equal("select * from t where 1=1", sql.ToString());

            // False counts as a set value; null, whitespace and empty lists are skipped.
            sql.QueryContion("and Enable=@Enable", (bool?)false);
            sql.QueryContion("and Code=@Code", "x");
            Assert.Equal("select * from t where 1=1 and Enable=@Enable and Code=@Code", sql.ToString());
        }

        [Fact]
        public void WritesAListIntoTheFragment()
        {
            var sql = new StringBuilder("where 1=1");
            // Strings are quoted with inner quotes doubled, so o'b becomes 'o''b'; ints go in
            // bare.
            sql.QueryContion("and DataId in ({0})", new List<string> { "a", "o'b" });
            sql.QueryContion("and SysNo in ({0})", new List<int> { 1, 2 });
            sql.LimitPageSize(5);
            // A null page size appends nothing.
            sql.LimitPageSize(null);

            Assert.Equal("where 1=1 and DataId in ('a','o''b') and SysNo in (1,2) limit 5", sql.ToString());
        }
    }
}
