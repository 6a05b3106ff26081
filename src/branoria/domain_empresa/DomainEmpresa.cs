/*
 * Declares an internal class that has no members.
 */
namespace BranoRia.branoria.domain_empresa
{
    internal class DomainEmpresa{}
}
