using System;
using System.Collections.Generic;

namespace TelleRel.Common.Models
{
    /// <summary>A node of the side menu: a fixed page or a report folder.</summary>
    public class NavMenuItem
    {
        public Guid Id { get; set; }
        public Guid? ParentId { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public string NavigateUrl { get; set; }
        public int Index { get; set; }
        public bool IsTopLevel { get; set; }
        public bool Visible { get; set; } = true;
        public bool Expanded { get; set; }
        /// <summary>Whether the node leads to a page (a node without one only opens its sub-nodes).</summary>
        public bool HasNavigation => !string.IsNullOrEmpty(NavigateUrl);
        public List<NavMenuItem> SubNodes { get; set; } = new();
    }

    /// <summary>A step of the breadcrumb.</summary>
    public class NavigatedMenuItem
    {
        public string Title { get; set; }
        public string NavigationUrl { get; set; }
    }

    /// <summary>A tile of the home page: a title, a figure and where a click leads.</summary>
    public class NavWidgetItem
    {
        public Guid Id { get; set; }
        public string HeaderText { get; set; }
        public string Content { get; set; }
        public string NavigationUrl { get; set; }
    }
}
