/*
 * Creates the local SQLite schema with four tables, Caixas, Produtos, Vendas and Itens, and drops
 * them again on the way down. Itens is the only table with foreign keys: each row points to one
 * product and one sale, and deleting either parent deletes its item rows. Program.Main applies
 * this migration through Database.Migrate before any form opens.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BranoRia.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to BranoRiaDbContext, and the id in Migration
    /// is what EF Core records in its history table and sorts by to decide which migrations are
    /// still pending.
    /// </summary>
    [DbContext(typeof(BranoRiaDbContext))]
    [Migration("20180101000000_Initial")]
    internal class Initial : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Sqlite:Autoincrement makes id an AUTOINCREMENT key, so SQLite never reuses the id of
            // a deleted row. Only the closing pair, fechado and fechado_por, may be null.
            migrationBuilder.CreateTable(
                name: "Caixas",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    aberto = table.Column<DateTime>(nullable: false),
                    aberto_por = table.Column<string>(nullable: false),
                    fechado = table.Column<DateTime>(nullable: true),
                    fechado_por = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Caixas", x => x.id);
                });

            // Produtos takes a text id with no autoincrement, so every insert must supply it; ean
            // is its only nullable column.
            migrationBuilder.CreateTable(
                name: "Produtos",
                columns: table => new
                {
                    id = table.Column<string>(nullable: false),
                    codigo = table.Column<string>(nullable: false),
                    descricao = table.Column<string>(nullable: false),
                    ean = table.Column<string>(nullable: true),
                    ncm = table.Column<string>(nullable: false),
                    unidade = table.Column<string>(nullable: false),
                    valor_unitario = table.Column<decimal>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Produtos", x => x.id);
                });

            migrationBuilder.CreateTable(
                name: "Vendas",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    data = table.Column<DateTime>(nullable: false),
                    numero = table.Column<decimal>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Vendas", x => x.id);
                });

            // Itens keeps its own valor_unitario column beside Produtos.valor_unitario, so an
            // item's price is stored on the item rather than read through produto_id.
            migrationBuilder.CreateTable(
                name: "Itens",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    numero = table.Column<int>(nullable: false),
                    produto_id = table.Column<string>(nullable: false),
                    quantidade = table.Column<decimal>(nullable: false),
                    valor_unitario = table.Column<decimal>(nullable: false),
                    venda_id = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Itens", x => x.id);
                    // Cascade here means that deleting a product also deletes every item row that
                    // refers to it, in any sale.
                    table.ForeignKey(
                        name: "FK_Itens_Produtos_produto_id",
                        column: x => x.produto_id,
                        principalTable: "Produtos",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Itens_Vendas_venda_id",
                        column: x => x.venda_id,
                        principalTable: "Vendas",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both foreign key columns get an index, which serves lookups of a sale's or a
            // product's items and the cascade deletes.
            migrationBuilder.CreateIndex(
                name: "IX_Itens_produto_id",
                table: "Itens",
                column: "produto_id");

            migrationBuilder.CreateIndex(
                name: "IX_Itens_venda_id",
                table: "Itens",
                column: "venda_id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Itens is dropped before Produtos and Vendas, the tables its foreign keys point to.
            migrationBuilder.DropTable(
                name: "Caixas");

            migrationBuilder.DropTable(
                name: "Itens");

            migrationBuilder.DropTable(
                name: "Produtos");

            migrationBuilder.DropTable(
                name: "Vendas");
        }
    }
}
