/*
 * Named constants for environment, certificate source and manual version. AmbienteKindNFCe starts
 * at 1, so its default value 0 names no member.
 */
namespace NFCeX
{
    public enum AmbienteKindNFCe
    {
        akProducao = 1,
        akHomologacao = 2
    }

    public enum CertificadoKind
    {
        ctMemory = 0,
        ctLocalMachine = 1,
        ctFile = 2,
        ctActiveDIrectory = 3,
        ctSmartCard = 4
    }

    public enum VersaoManualNFCe
    {
        vm50b
    }
}
