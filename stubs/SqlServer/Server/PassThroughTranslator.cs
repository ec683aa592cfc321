// SQL Server stand-in (stands in for Microsoft SQL Server): a fallback used only when the real translator
// (Translation/TSqlTranslator) is absent — it passes each batch to PostgreSQL unchanged.
using System.Text;

namespace SqlServerStandIn.Server;

sealed class PassThroughTranslator : ITSqlTranslator
{
    public List<Statement> Translate(string batch, TranslationContext context) =>
        [new PgStatement { Sql = batch, ReturnsRows = true }];
    public string PgSchemaOf(string database) => PgName(database);
    public string PgName(string identifier) => identifier.Normalize(NormalizationForm.FormKC).ToLowerInvariant();
}
