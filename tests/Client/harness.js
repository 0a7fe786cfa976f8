/* The framework's client in jsdom, put together as ScriptLoader bundles it: init, requestManager,
   renderManager and main, then each field and container template as $tw.fieldTypes.x /
   $tw.containerTypes.x (the markup before its last <script> becomes tpl, the script runs after).
   load(answer) gives { window, $, $tw, posts }: every request the client posts is kept in posts
   and answered by answer(fields), a function of the posted fields that returns the handler's JSON. */
const fs = require('fs');
const path = require('path');
const { JSDOM } = require('jsdom');

const js = path.join(__dirname, '..', '..', 'Galsanex.Framework.jQuery', 'js');

function bundle() {
    let text = ['init', 'requestManager', 'renderManager', 'main']
        .map(n => fs.readFileSync(path.join(js, n + '.js'), 'utf8')).join('\n\n');
    for (const [dir, kind] of [['fields', 'fieldTypes'], ['containers', 'containerTypes']]) {
        for (const file of fs.readdirSync(path.join(js, dir)).filter(f => f.endsWith('.html'))) {
            const t = fs.readFileSync(path.join(js, dir, file), 'utf8');
            const at = t.lastIndexOf('<script');
            const html = (at < 0 ? t : t.substring(0, Math.max(0, at - 1))).replace(/[\r\n\t]/g, '');
            const script = at < 0 ? '' : t.substring(at).replace(/<script[^>]*>|<\/script>/g, '');
            const name = `$tw.${kind}.${path.basename(file, '.html')}`;
            text += `\n\n${name} = { };\n${name}.tpl = ${JSON.stringify(html)};\n${script}`;
        }
    }
    return text;
}

function load(answer, html) {
    const dom = new JSDOM(html || '<!DOCTYPE html><html><body></body></html>', { runScripts: 'outside-only', url: 'http://localhost/admin/' });
    const { window } = dom;
    window.eval(fs.readFileSync(require.resolve('jquery/dist/jquery.min.js'), 'utf8'));
    window.eval(bundle());
    const $ = window.jQuery, $tw = window.$tw, posts = [];
    $tw.post = function (fields) {
        posts.push(fields);
        return $.Deferred().resolve(answer(fields) || {}).promise();
    };
    return { window, $, $tw, posts };
}

module.exports = { load };
