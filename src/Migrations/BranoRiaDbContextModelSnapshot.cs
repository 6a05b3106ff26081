/*
 * Records the model as of the latest migration, which EF Core tooling compares with
 * BranoRiaDbContext's current model to produce the next migration. Entities are listed by full
 * type name with their columns, keys and tables. Item's two foreign keys follow in a separate
 * block, once every entity exists. Changes belong in the context followed by a new migration, not
 * in this file.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BranoRia.Migrations
{
    /// <summary>
    /// The attribute binds the snapshot to BranoRiaDbContext, which is how the tools find it.
    /// </summary>
    [DbContext(typeof(BranoRiaDbContext))]
    internal class BranoRiaDbContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.0.1-rtm-125");

            modelBuilder.Entity("BranoRia.pdv.caixa.Caixa", b =>
                {
                    b.Property<int>("id")
                        .ValueGeneratedOnAdd();

                    // aberto and aberto_por must be set, while fechado and fechado_por may be
                    // null.
                    b.Property<DateTime>("aberto");

                    b.Property<string>("aberto_por")
                        .IsRequired();

                    b.Property<DateTime?>("fechado");

                    b.Property<string>("fechado_por");

                    b.HasKey("id");

                    b.ToTable("Caixas");
                });

            modelBuilder.Entity("BranoRia.pdv.produto.Produto", b =>
                {
                    // Produto's key is a string, so Item.produto_id below is a string as well.
                    b.Property<string>("id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("codigo")
                        .IsRequired();

                    b.Property<string>("descricao")
                        .IsRequired();

                    b.Property<string>("ean");

                    b.Property<string>("ncm")
                        .IsRequired();

                    b.Property<string>("unidade")
                        .IsRequired();

                    b.Property<decimal>("valor_unitario");

                    b.HasKey("id");

                    b.ToTable("Produtos");
                });

            modelBuilder.Entity("BranoRia.pdv.venda.Item", b =>
                {
                    b.Property<int>("id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("numero");

                    b.Property<string>("produto_id")
                        .IsRequired();

                    b.Property<decimal>("quantidade");

                    b.Property<decimal>("valor_unitario");

                    // venda_id is a non-nullable int, so every Item must belong to a Venda;
                    // produto_id is likewise required.
                    b.Property<int>("venda_id");

                    b.HasKey("id");

                    // Both foreign-key columns are indexed, which is the pattern EF Core applies
                    // to foreign keys by convention.
                    b.HasIndex("produto_id");

                    b.HasIndex("venda_id");

                    b.ToTable("Itens");
                });

            modelBuilder.Entity("BranoRia.pdv.venda.Venda", b =>
                {
                    b.Property<int>("id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("data");

                    b.Property<decimal>("numero");

                    b.HasKey("id");

                    b.ToTable("Vendas");
                });

            modelBuilder.Entity("BranoRia.pdv.venda.Item", b =>
                {
                    // With Cascade, removing a Produto removes every Item that references it,
                    // including those inside any Venda.
                    b.HasOne("BranoRia.pdv.produto.Produto", "produto")
                        .WithMany()
                        .HasForeignKey("produto_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("BranoRia.pdv.venda.Venda", "venda")
                        .WithMany("itens")
                        .HasForeignKey("venda_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });
#pragma warning restore 612, 618
        }
    }
}
