
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.Reporting
{
    public class FinancialCost : BaseEntity<int>
    {

    }
}
