using System;

namespace time.track.logic
{
    /// <summary>
    /// Ids fixos usados como valores por omissão
    /// </summary>
    public static class Oids
    {
        /// <summary>Nenhum colaborador</summary>
        public static readonly Guid idEmployee = Guid.Empty;

        /// <summary>Motivo da falta criada pelo sistema</summary>
        public static readonly Guid idReasonsFaultJustify = Guid.Parse("64696ecc-4ffd-4e76-b646-67b947444cbb");

        /// <summary>Tipo de movimento de entrada de assiduidade (qualquer tipo que não seja de saída conta como entrada)</summary>
        public static readonly Guid idMovimentTypeEntry = Guid.Parse("3f9c4a52-8d1e-4b6a-9c1d-6f2e8a7b5c10");

        /// <summary>Tipo de férias por dia (nenhum id é fixado pelo código)</summary>
        public static readonly Guid idVacationsDay = Guid.Empty;
    }
}
