/*
 * Holds a sale and its item lines, kept in descending numero order so that index 0 is the newest
 * item. AddItem and RemItem both re-sort after changing the list. valorTotal sums quantity times
 * unit price and gives 0 for an empty sale.
 */
using BranoRia.pdv.produto;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace BranoRia.pdv.venda
{
    class Venda
    {
        public Venda()
        {
            this.itens = new List<Item>();
            this.sortitens = new List<Item>();
        }

        [Key]
        public Int32 id { get; set; }
        public decimal numero { get; set; }

        [Required]
        public DateTime data { get; set; }

        public ICollection<Item> itens { get; set; }
        private List<Item> sortitens;
        internal Decimal valorTotal()
        {
            Decimal valor_total = 0;
            foreach (Item i in this.itens)
            {
                valor_total += i.quantidade * i.valor_unitario;
            }
            return valor_total;
        }

        /// <summary>
        /// quantidade arrives as text and is parsed by Convert.ToDecimal with the current culture,
        /// so an unparsable value throws FormatException.
        /// </summary>
        internal Item AddItem(Produto produto, string quantidade, decimal valor_unitario)
        {

            // Count plus one is the next free number only because RemItem keeps the numbers 1..n
            // without gaps, so with items 3,2,1 the new one gets 4.
            var novoItem = new Item
            {
                numero = this.itens.Count + 1,
                produto = produto,
                quantidade = Convert.ToDecimal(quantidade),
                valor_unitario = valor_unitario
            };
            this.itens.Add(novoItem);
            this.itens = this.itens.OrderByDescending(i => i.numero).ToList();
            
            return novoItem;
        }

        /// <summary>
        /// posItem is an index into the newest-first list. An index at or past the count removes
        /// nothing. Returns the removed item, or null.
        /// </summary>
        internal Item RemItem(Int32 posItem)
        {
            Item item = null;
            if (posItem < this.itens.Count)
            {
                item = this.itens.ElementAt(posItem);
                this.itens.Remove(item);

                // Renumbers the remaining items 1..n without gaps, the oldest (last in the list)
                // staying 1.
                for (int i = 0; i < this.itens.Count; i++)
                {
                    // With items 4,3,2,1, removing index 1 leaves 4,2,1, and since the count is
                    // now 3 they become 3,2,1.
                    this.itens.ElementAt(i).numero = this.itens.Count - i;
                }
            }
            this.itens = this.itens.OrderByDescending(i => i.numero).ToList();
            return item;
        }
    }
}
