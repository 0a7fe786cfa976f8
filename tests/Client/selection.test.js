/* A grid's ticked rows (renderManager.js's renderGrid, main.js's $tw.invoke) are the selection a
   multi-selection link sends: the list its name names, each row Confirmed (PersonSyncMailChimpView's PREPARE). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('the ticked rows go to a multi-selection link as the list its name names', async () => {
    const view = (items, extra) => Object.assign({ Layouts: { F: { LayoutCommand: 'F', Items: items } }, States: { START: { Command: 'START', LayoutCommand: 'F' } }, DataFields: {} }, extra);
    const views = {
        People: view([{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Lastname' }] }], { ViewLinks: [{ PropertyName: 'SyncMailChimp', ActionType: 'viewlink', ViewName: 'Sync', Command: 'START', Selection: { Type: 'multi', Required: true } }] }),
        Sync: view([])
    };
    const c = load(f => f.view ? views[JSON.parse(f.view).View] : { List: JSON.parse(f.action).View === 'People' ? [{ PersonID: 'a', Lastname: 'Ames' }, { PersonID: 'b', Lastname: 'Bell' }, { PersonID: 'c', Lastname: 'Cole' }] : [] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'People', 'START', {});
    c.$('.tw-tick').eq(0).click(); c.$('.tw-tick').eq(2).click();
    c.$tw.invoke(c.$('.tw-view-root').data('tw-inst'), 'SyncMailChimp');
    await new Promise(r => setTimeout(r, 250));
    const sent = c.posts.filter(f => f.action && JSON.parse(f.action).View === 'Sync').map(f => JSON.parse(f.parameters).SyncMailChimp);
    assert.deepStrictEqual(sent, [[{ PersonID: 'a', Lastname: 'Ames', Confirmed: true }, { PersonID: 'c', Lastname: 'Cole', Confirmed: true }]]);
});

test('a link that CanAcceptTwoRows sends two ticked rows as the list its name names (Donor Profiles\' Merge)', async () => {
    const view = (items, extra) => Object.assign({ Layouts: { F: { LayoutCommand: 'F', Items: items } }, States: { START: { Command: 'START', LayoutCommand: 'F' } }, DataFields: {} }, extra);
    const views = {
        Profiles: view([{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }], { ViewLinks: [{ PropertyName: 'MergeFromGrid', ActionType: 'viewlink', ViewName: 'Merge', Command: 'START', Selection: { Required: true }, ParameterMapping: { DonorProfileID: 'KeepDonorProfileID' }, CanAcceptTwoRows: true }] }),
        Merge: view([])
    };
    const c = load(f => f.view ? views[JSON.parse(f.view).View] : { List: JSON.parse(f.action).View === 'Profiles' ? [{ DonorProfileID: 'a', Title: 'Ames' }, { DonorProfileID: 'b', Title: 'Bell' }] : [] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Profiles', 'START', {});
    c.$('.tw-tick').click();
    c.$tw.invoke(c.$('.tw-view-root').data('tw-inst'), 'MergeFromGrid');
    await new Promise(r => setTimeout(r, 250));
    const sent = JSON.parse(c.posts.filter(f => f.action && JSON.parse(f.action).View === 'Merge')[0].parameters);
    assert.deepStrictEqual([sent.MergeFromGrid, sent.KeepDonorProfileID], [[{ DonorProfileID: 'a', Title: 'Ames' }, { DonorProfileID: 'b', Title: 'Bell' }], 'b']);
});
