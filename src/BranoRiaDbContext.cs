/*
 * EF Core context that stores Venda, Item, Produto and Caixa rows in a SQLite file inside the
 * folder named by the db_dir_path setting. Each entity maps to its own table with a
 * database-generated id, and Item links to one Produto and one Venda.
 */
using BranoRia.pdv.venda;
using Microsoft.EntityFrameworkCore;
using BranoRia.pdv.produto;
using BranoRia.pdv.caixa;

namespace BranoRia {
    /// <summary>
    /// Only Vendas and Produtos are exposed as sets; Item and Caixa are reached through
    /// Set&lt;T&gt;(), or for items through Venda.itens.
    /// </summary>
    internal class BranoRiaDbContext : DbContext {
        public DbSet<Venda> Vendas { get; set; }
        public DbSet<Produto> Produtos { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) {
            // The file name is joined with a backslash, so a folder value dir yields Data
            // Source=dir\BranoRia.db.
            optionsBuilder.UseSqlite("Data Source=" + BranoRia.Properties.Settings.Default.db_dir_path + @"\BranoRia.db");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder) {

            //Venda
            
            modelBuilder.Entity<Venda>(b => {
                b.ToTable("Vendas");
                b.HasKey(idKey => idKey.id);
                b.Property(idKey => idKey.id).ValueGeneratedOnAdd();
            });

            modelBuilder.Entity<Item>(b => {
                b.ToTable("Itens");
                b.HasKey(idKey => idKey.id);
                b.Property(idKey => idKey.id).ValueGeneratedOnAdd();
                b.HasOne(i => i.produto).WithMany().HasForeignKey("produto_id").OnDelete(DeleteBehavior.Cascade);
                // Venda.itens is the inverse of this link. With Cascade on both links, deleting a
                // Venda or a Produto also deletes the Itens that reference it.
                b.HasOne(i => i.venda).WithMany(v => v.itens).HasForeignKey("venda_id").OnDelete(DeleteBehavior.Cascade);
                
            });

            //Produto

            modelBuilder.Entity<Produto>(b => {
                b.ToTable("Produtos");
                b.HasKey(idKey => idKey.id);
                b.Property(idKey => idKey.id).ValueGeneratedOnAdd();
            });

            //Caixa

            modelBuilder.Entity<Caixa>(b => {
                b.ToTable("Caixas");
                b.HasKey(idKey => idKey.id);
                b.Property(idKey => idKey.id).ValueGeneratedOnAdd();
            });
        }
    }
}
