using Microsoft.EntityFrameworkCore.Migrations;

namespace GALREVAN.ProjectManagement.DB.Migrations
{
    public partial class InitDb : Migration
    {
    }
}
