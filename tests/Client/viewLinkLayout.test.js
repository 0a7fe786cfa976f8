/* A view link's own LayoutCommand (Reports' Edit New Copy: the viewer's DEVEXPRESS state shown in the
   designer's layout) is the layout its window draws, not its state's. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('a view link with a LayoutCommand opens its state in that layout', async () => {
    const view = {
        DataFields: { Title: { PropertyName: 'Title', Type: 'string' } },
        States: { GRID: { Command: 'GRID', LayoutCommand: 'GRIDFORM' }, DEVEXPRESS: { Command: 'DEVEXPRESS', LayoutCommand: 'VIEWER' } },
        ViewLinks: [{ ActionType: 'viewlink', PropertyName: 'EditNewCopy', ViewName: 'ReportView', Command: 'DEVEXPRESS', LayoutCommand: 'DESIGNER', Selection: { Required: true } }],
        Layouts: {
            GRIDFORM: { LayoutCommand: 'GRIDFORM', Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }] },
            VIEWER: { LayoutCommand: 'VIEWER', Label: { Text: 'View Report' }, Items: [{ Type: 'template', Template: 'viewer' }] },
            DESIGNER: { LayoutCommand: 'DESIGNER', Label: { Text: 'Design Report' }, Items: [{ Type: 'template', Template: 'designer' }] }
        }
    };
    const { $, $tw, posts } = load(fields => fields.view ? view : { List: [{ Title: 'By Program' }], Count: 1 });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'ReportView', 'GRID', {});
    await new Promise(r => setTimeout(r, 250));
    const inst = el.data('tw-inst');
    inst.selected = inst.data[0];
    $tw.invoke(inst, 'EditNewCopy');
    await new Promise(r => setTimeout(r, 250));
    const opened = $('.tw-view-root').last().data('tw-inst');
    assert.strictEqual(opened.layout.LayoutCommand, 'DESIGNER');
    /* the server writes the answer with the layout's DataFields (the designer's ReportID) */
    assert.strictEqual(JSON.parse(posts.filter(p => p.action).pop().action).LayoutCommand, 'DESIGNER');
});
