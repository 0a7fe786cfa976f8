/* Galsanex.Framework.jQuery client, init: the $tw namespace that every other piece of the bundle
   (ScriptLoader.WriteScripts) fills in, and the small template filler the templates use.
   Templates: {{Name}} puts in a value; {{#with X}}, {{#exists X}}, {{#notEmpty X}}, {{#if X}} and
   {{#unless X}} ... {{/name}} are blocks over the data (X = "parameters" names the view's parameters). */
var $tw = window.$tw || {};
window.$tw = $tw;
$tw.fieldTypes = $tw.fieldTypes || {};
$tw.containerTypes = $tw.containerTypes || {};
$tw.handler = '/GalsanexFramework.ashx';

$tw.lookup = function (ctx, name) {
    if (name === 'this' || name === '.') return ctx;
    var parts = name.split('.'), v = ctx;
    for (var i = 0; i < parts.length && v != null; i++) v = v[parts[i]];
    if (v === undefined && ctx && ctx.__parent) return $tw.lookup(ctx.__parent, name);
    return v;
};

$tw.fill = function (tpl, ctx) {
    if (tpl == null) return '';
    ctx = ctx || {};
    /* A block holding one of its own name is left for the next pass, once the inner one is filled. */
    var out = String(tpl), prev;
    do { prev = out; out = out.replace(/\{\{#(\w+)\s*([^}]*)\}\}((?:(?!\{\{#\1[\s}])[\s\S])*?)\{\{\/\1\}\}/g, function (m, block, arg, inner) {
        var v = $tw.lookup(ctx, $.trim(arg));
        var has = v !== undefined && v !== null && v !== '' && v !== false && !($.isArray(v) && !v.length);
        switch (block) {
            case 'with': return v ? $tw.fill(inner, $.extend({ __parent: ctx }, v)) : '';
            case 'exists': return v !== undefined && v !== null ? $tw.fill(inner, ctx) : '';
            case 'each': return $.map(v || [], function (x) { return $tw.fill(inner, $.extend({ __parent: ctx }, x)); }).join('');
            case 'unless': return has ? '' : $tw.fill(inner, ctx);
            default: return has ? $tw.fill(inner, ctx) : '';
        }
    }); } while (out !== prev);
    return out.replace(/\{\{\{?\s*([\w.]+)\s*\}?\}\}/g, function (m, name) {
        var v = $tw.lookup(ctx, name);
        return v === undefined || v === null ? '' : String(v);
    });
};

$tw.escape = function (s) {
    return s == null ? '' : String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;');
};

/* A label of a layout item: its own Label, else the data field's NiceName, else the property name. */
$tw.labelOf = function (item, field) {
    if (item && item.Label && item.Label.Text != null && item.Label.Text !== 'null') return item.Label.Text;
    if (field && field.Attributes && field.Attributes.NiceName) return field.Attributes.NiceName.Text;
    return item && item.PropertyName ? item.PropertyName : '';
};
