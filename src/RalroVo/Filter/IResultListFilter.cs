/*
 * Predicate interface deciding whether a file record passes a result-list filter.
 */
namespace RalroVo.Filter
{
    interface IResultListFilter
    {
        bool IsMatch(TFileRecord rec);
    }
}
