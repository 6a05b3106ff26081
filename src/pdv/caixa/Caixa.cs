/*
 * Records a register session: the opening time and opener are required, while the closing time and
 * closer may be left unset.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BranoRia.pdv.caixa
{
    class Caixa
    {
        public int id { get; set; }

        [Required]
        public DateTime aberto { get; set; }

        [Required]
        public string aberto_por { get; set; }

        public DateTime? fechado { get; set; }

        public string fechado_por { get; set; }
    }
}
