using System;
namespace MovieFinder
{
    /// <summary>
    /// Tratador do evento chamado quando os dados do filme são preenchidos
    /// </summary>
    public delegate void FinderEventHandler(object sender, EventArgs e);
}
