// 菜单树：点击行前的加号展开或收起下级菜单，第一次展开时在框架中载入 Pub_Tree_GetChild.aspx
function ShowAndHide(panelId, parentCard, uid) {
    var panel = document.getElementById(panelId);
    if (!panel.querySelector("iframe")) {
        var frame = document.createElement("iframe");
        frame.src = "Pub_Tree_GetChild.aspx?ParentCard=" + parentCard;
        frame.style.cssText = "width:100%;border:0";
        frame.onload = function () {
            var win = frame.contentWindow;
            // 下级列表删除后转到菜单列表：整个窗口显示新的菜单树
            if (!/Pub_Tree_GetChild/i.test(win.location.pathname))
                top.location = win.location.href;
            frame.style.height = win.document.body.scrollHeight + "px";
            fit();
        };
        panel.appendChild(frame);
    }
    panel.style.display = panel.style.display == "none" ? "block" : "none";
    fit();
}

// 外层各框架随内容调整高度
function fit() {
    for (var w = window; w != top; w = w.parent)
        w.frameElement.style.height = w.document.body.scrollHeight + "px";
}
