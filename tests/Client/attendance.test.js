/* Attendance: the academic year's School Days tab, a grid subview given its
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

test("Attendance's pager saves a mark changed on its page (SaveAttendance, the paging item's before-page-change action) before the page changes, and only then", async () => {
    const list = { Type: 'list', Items: [{ Type: 'field', FieldType: 'template', Template: '{{ArrivalStatusID}}', QuickSet: { PropertyName: 'ArrivalStatusID', Value: 'absent' } }] };
    const att = { DataFields: {}, States: { FORPARENTLIST: { Command: 'FORPARENTLIST', LayoutCommand: 'L' } },
        Actions: { SaveAttendance: { ActionType: 'action', Command: 'SAVEATTENDANCE', HasMethod: true, ResetDirty: true, Selection: { SelectAllAs: 'Attendances' } } },
        Layouts: { L: { LayoutCommand: 'L', Items: [list], BottomToolbar: [{ Type: 'paging', UsePaging: true, ActionPropertyNameOnBeforePageChange: 'SaveAttendance', FireOnBeforePageChangeOnlyWhenDirty: true }] } } };
    const c = load(f => f.view ? att : f.action.includes('SAVE') ? {} : { List: [{ AttendeeID: 'a1', ArrivalStatusID: 'present' }], Total: 30 });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Att', 'FORPARENTLIST', {}); await tick();
    c.$('.tw-paging button').click(); await tick();
    c.$('.tw-template').click(); c.$('.tw-paging button').click(); await tick();
    assert.deepStrictEqual(c.posts.filter(f => f.action).map(f => JSON.parse(f.action).Command + ' ' + (f.modifiers ? JSON.parse(f.modifiers).Start : JSON.parse(f.parameters).Attendances[0].ArrivalStatusID)),
        ['FORPARENTLIST 0', 'FORPARENTLIST 25', 'SAVEATTENDANCE absent', 'FORPARENTLIST 0']);
});

test("Daily Attendance's marks window, opened from a program's row in the list of programs under a program group's row, is headed by that program's row (its TitleFromParentView through {{#with __view}})", async () => {
    const button = name => ({ Type: 'field', FieldType: 'button', PropertyName: name, Label: { Text: '{{Title}}' } });
    const att = { DataFields: {}, States: { GROUPS: { Command: 'GROUPS', LayoutCommand: 'G' }, PROGRAMS: { Command: 'PROGRAMS', LayoutCommand: 'P' }, MARKS: { Command: 'MARKS', LayoutCommand: 'M' } },
        Actions: { ForProgramGroup: { ActionType: 'state', Command: 'MARKS' }, ForProgram: { ActionType: 'state', Command: 'MARKS' } },
        Layouts: { G: { LayoutCommand: 'G', Items: [{ Type: 'list', Items: [button('ForProgramGroup'), { Type: 'view', ViewName: 'Att', StateCommand: 'PROGRAMS' }] }] },
            P: { LayoutCommand: 'P', Items: [{ Type: 'list', Items: [button('ForProgram')] }] },
            M: { LayoutCommand: 'M', Items: [{ Type: 'field', FieldType: 'template', Template: '<div class="tw-info-header">{{#with __view}}{{TitleFromParentView}}{{/with}}</div>' }] } } };
    const rows = { GROUPS: [{ Title: 'Group att19', TitleFromParentView: 'Attendance for Group att19 on 12/16/2026' }],
        PROGRAMS: [{ Title: 'Prog att19', TitleFromParentView: 'Attendance for Prog att19 on 12/16/2026' }], MARKS: [{ AttendeeTitle: 'S01' }] };
    const c = load(f => f.view ? att : { List: rows[JSON.parse(f.action).Command] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Att', 'GROUPS', {}); await tick();
    c.$('.tw-subview [data-action=ForProgram]').click(); await tick();
    assert.strictEqual(c.$('.tw-modal .tw-info-header').text(), 'Attendance for Prog att19 on 12/16/2026');
});

test("Attendance's search saves a mark changed (SaveAttendance, the layout's FireActionWhenDirtyAndRefresh) before the marks are asked again, and only then", async () => {
    const list = { Type: 'list', Items: [{ Type: 'field', FieldType: 'template', Template: '{{ArrivalStatusID}}', QuickSet: { PropertyName: 'ArrivalStatusID', Value: 'absent' } }] };
    const att = { DataFields: {}, States: { FORPARENTLIST: { Command: 'FORPARENTLIST', LayoutCommand: 'L' } },
        Actions: { SaveAttendance: { ActionType: 'action', Command: 'SAVEATTENDANCE', HasMethod: true, ResetDirty: true, Selection: { SelectAllAs: 'Attendances' } } },
        Layouts: { L: { LayoutCommand: 'L', Items: [list], TopToolbar: [{ Type: 'search' }], FireActionWhenDirtyAndRefresh: 'SaveAttendance', BottomToolbar: [{ Type: 'paging', UsePaging: true }] } } };
    const c = load(f => f.view ? att : f.action.includes('SAVE') ? {} : { List: [{ AttendeeID: 'a1', ArrivalStatusID: 'present' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Att', 'FORPARENTLIST', {}); await tick();
    c.$('input.tw-search').val('S03').trigger(c.$.Event('keydown', { which: 13 })); await tick();
    c.$('.tw-template').click(); c.$('input.tw-search').val('S04').trigger(c.$.Event('keydown', { which: 13 })); await tick();
    assert.deepStrictEqual(c.posts.filter(f => f.action).map(f => JSON.parse(f.action).Command + ' ' + (f.modifiers ? (JSON.parse(f.modifiers).Search || {}).ALL : JSON.parse(f.parameters).Attendances[0].ArrivalStatusID)),
        ['FORPARENTLIST undefined', 'FORPARENTLIST S03', 'SAVEATTENDANCE absent', 'FORPARENTLIST S04']);
});
