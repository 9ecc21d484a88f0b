/*
 * Creates the device's SQLite chat store: a Conversations table with an auto-incrementing integer
 * key, and a Messages table keyed by a string ID whose ConversationID refers to a conversation. Up
 * builds both tables and then an index on Messages.ConversationID. Down drops them in reverse
 * order, so Messages, which holds the foreign key, goes before the table it refers to. Dates are
 * stored as TEXT, and booleans and enums as INTEGER.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace FenbeTo.Mobile.EF.Migrations
{
    /// <inheritdoc />
    public partial class Initial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Conversations is created first, because the Messages foreign key refers to it.
            migrationBuilder.CreateTable(
                name: "Conversations",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    FriendID = table.Column<int>(type: "INTEGER", nullable: false),
                    ImageURL = table.Column<string>(type: "TEXT", nullable: true),
                    Draft = table.Column<string>(type: "TEXT", nullable: true),
                    SenderID = table.Column<string>(type: "TEXT", nullable: true),
                    SenderName = table.Column<string>(type: "TEXT", nullable: true),
                    LastMessage = table.Column<string>(type: "TEXT", nullable: true),
                    LastMessageTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UnreadCount = table.Column<int>(type: "INTEGER", nullable: false),
                    IsGroup = table.Column<bool>(type: "INTEGER", nullable: false),
                    GroupName = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // ID is the key, and the Sqlite:Autoincrement annotation makes the database
                    // assign it on insert.
                    table.PrimaryKey("PK_Conversations", x => x.ID);
                });

            // The columns mirror MessageDTO's stored properties; ActualDay has no column.
            migrationBuilder.CreateTable(
                name: "Messages",
                columns: table => new
                {
                    ID = table.Column<string>(type: "TEXT", nullable: false),
                    ConversationID = table.Column<int>(type: "INTEGER", nullable: false),
                    FromID = table.Column<string>(type: "TEXT", nullable: true),
                    FromName = table.Column<string>(type: "TEXT", nullable: true),
                    FromImage = table.Column<string>(type: "TEXT", nullable: true),
                    ToID = table.Column<string>(type: "TEXT", nullable: true),
                    GroupID = table.Column<int>(type: "INTEGER", nullable: false),
                    IsGroup = table.Column<bool>(type: "INTEGER", nullable: false),
                    Text = table.Column<string>(type: "TEXT", nullable: true),
                    FileURL = table.Column<string>(type: "TEXT", nullable: true),
                    DateSent = table.Column<DateTime>(type: "TEXT", nullable: false),
                    State = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by the text ID, so two messages with the same ID cannot both be
                    // stored.
                    table.PrimaryKey("PK_Messages", x => x.ID);
                    // Cascade: deleting a conversation deletes all its messages. ConversationID is
                    // not nullable, so every message names a conversation.
                    table.ForeignKey(
                        name: "FK_Messages_Conversations_ConversationID",
                        column: x => x.ConversationID,
                        principalTable: "Conversations",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes ConversationID, so reading one conversation's messages, and the cascade
            // delete, need not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_Messages_ConversationID",
                table: "Messages",
                column: "ConversationID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Messages is dropped first, because its foreign key depends on Conversations.
            migrationBuilder.DropTable(
                name: "Messages");

            migrationBuilder.DropTable(
                name: "Conversations");
        }
    }
}
