/* Attendance (issue 37, item 3): the academic year's School Days tab, a grid subview given its
   ParentID by the subview's Map, whose toolbar filters By Academic Year under that same name. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const tick = (ms) => new Promise(r => setTimeout(r, ms || 20));

test("Create All School Days sends the academic year the tab's Map gives as ParentID, while the toolbar's list of years is still unfilled", async () => {
    const grid = { DataFields: {}, States: { FORPARENT: { Command: 'FORPARENT', LayoutCommand: 'G' } },
        Actions: { ReconcileForParent: { ActionType: 'action', Command: 'RECONCILEFORPARENT', HasMethod: true, CausesDataChange: true } },
        Layouts: { G: { LayoutCommand: 'G', Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Date' }] }],
            TopToolbar: [{ Type: 'button', PropertyName: 'ReconcileForParent' }, { Type: 'picklist', PropertyName: 'ParentID', PicklistName: 'SuperTermPickList' }] } } };
    const year = { DataFields: {}, States: { EDIT: { Command: 'EDIT', LayoutCommand: 'F' } },
        Layouts: { F: { LayoutCommand: 'F', Items: [{ Type: 'view', ViewName: 'SchoolDays', StateCommand: 'FORPARENT', Map: { SuperTermID: 'ParentID', SystemClassID: 'ParentSystemClassID' } }] } } };
    const c = load(f => f.view ? { Year: year, SchoolDays: grid }[JSON.parse(f.view).View]
        : f.picklist ? { List: [{ Text: '2026-2027', Value: 'st1' }] } : { List: f.action.includes('EDIT') ? [{ SuperTermID: 'st1', SystemClassID: 102 }] : [] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Year', 'EDIT', {});
    await tick();
    c.$('[data-action=ReconcileForParent]').click(); await tick();
    const sent = c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'RECONCILEFORPARENT').map(f => JSON.parse(f.parameters));
    assert.deepStrictEqual([sent[0].ParentID, sent[0].ParentSystemClassID], ['st1', 102]);
});
